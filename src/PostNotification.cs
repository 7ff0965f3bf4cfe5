/*
 * Posts messName with sendObj through NotificationCenter.DefaultCenter, passing this task's
 * transform as the first argument, and succeeds on every update.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("GTA")]
public class PostNotification : Action
{
    public SharedString messName;
    public SharedObject sendObj;


    public override void OnStart()
    {
        
    }

    public override TaskStatus OnUpdate()
    {
        NotificationCenter.DefaultCenter.PostNotification(transform,messName.Value,sendObj.Value);
        return TaskStatus.Success;
    }
}
