/*
 * Each update moves fireTarget to fightTarget plus offset. Until this object is within
 * arriveDistance of targetPosition on the horizontal plane, it also sets the Rigidbody velocity
 * toward that point at runSpeed.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("GTA")]
public class NPCGunModeMove : Action
{
    public SharedFloat runSpeed;
    public SharedVector3 VecSpeed;
    public SharedVector3 targetPosition;
    public SharedFloat arriveDistance;
    public SharedTransform fightTarget;
    public SharedVector3 offset;
    public SharedTransform fireTarget;

    private Vector3 vec;
    

    public override void OnStart()
    {
        
    }

    public override TaskStatus OnUpdate()
    {
        if (fightTarget.Value == null)
        {
            return TaskStatus.Failure;
        }

        fireTarget.Value.position = fightTarget.Value.position + offset.Value;

        vec = targetPosition.Value - transform.position;
        // Zeroing y makes arrival a purely horizontal distance check.
        vec.y = 0;
        if (Vector3.Distance(Vector3.zero, vec) <= arriveDistance.Value)
        {
            return TaskStatus.Success;
        }

        vec = vec.normalized * runSpeed.Value;

        // Keeping the Rigidbody's own vertical velocity leaves gravity intact, and VecSpeed also
        // shares the new velocity.
        VecSpeed.Value = new Vector3(vec.x, GetComponent<Rigidbody>().velocity.y, vec.z);
        this.transform.gameObject.GetComponent<Rigidbody>().velocity = VecSpeed.Value;
        return TaskStatus.Success;
    }
}
