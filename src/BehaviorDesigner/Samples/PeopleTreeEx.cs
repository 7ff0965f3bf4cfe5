/*
 * Tree-reference task in the GTA category whose shared GameObject and Transform fields are marked
 * for inheritance by the referenced tree.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Samples
{
    [TaskCategory("GTA")]
    [TaskIcon("ExternalBehaviorTreeIcon.png")]
    public class PeopleTreeEx : BehaviorTreeReference
    {
        [InheritedField] public SharedGameObject Body;
        [InheritedField] public SharedTransform 战斗目标;
    }
}
