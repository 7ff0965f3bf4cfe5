/*
 * Picks a point Distance away from the shared target, in a random direction about the vertical
 * axis, and stores it in newPosition.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("GTA")]
public class NPCCreatPosFromTarget : Action
{
    public SharedTransform target;
    public SharedVector3 newPosition;
    public SharedFloat Distance;


    public override void OnStart()
    {
        
    }

    public override TaskStatus OnUpdate()
    {
        if (target.Value == null)
        {
            return TaskStatus.Failure;
        }

        var pos = target.Value.forward * Distance.Value;
        // Integer Random.Range gives 0 to 359 degrees, and rotating about y keeps the vector's
        // length at Distance.
        pos = Quaternion.Euler(0, Random.Range(0, 360), 0)*pos;
        newPosition.Value = pos + target.Value.position;
        return TaskStatus.Success;
    }
}
