/*
 * Condition that succeeds when the shared gun is missing or inactive, and fails when it is active.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class IsGunEmpty : Conditional
{
    public SharedGameObject gun;
    public override TaskStatus OnUpdate()
    {
        if (gun.Value == null || gun.Value.activeSelf == false)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
