/*
 * GTA action on a shared body that does no work and reports success on every update.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("GTA")]
public class LoadPeopleData : Action
{
    public SharedGameObject body;
    public override void OnStart()
    {
        
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
