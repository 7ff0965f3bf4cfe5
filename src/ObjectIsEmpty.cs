/*
 * Condition that succeeds when the shared obj has no value and fails when one is assigned.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class ObjectIsEmpty : Conditional
{
    public SharedGameObject obj;
    public override TaskStatus OnUpdate()
    {
        if (obj.Value == null)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
