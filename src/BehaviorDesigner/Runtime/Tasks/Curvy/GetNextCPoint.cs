/*
 * Finds the neighbouring control point of the target through the previous and next links of the
 * target's GTATriger component, and stores its transform in storetransfrom. dir selects the
 * direction: true follows next and false follows previous. type decides what happens at an end
 * point, checked through islast or isfrist. line returns nothing there, loop still follows the
 * link, and pingpong reverses dir and steps back. The task succeeds when a transform is chosen and
 * fails otherwise, including when the target is null or has no GTATriger.
 */
using System;
using FluffyUnderware.Curvy;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
namespace BehaviorDesigner.Runtime.Tasks.Curvy
{
    [TaskCategory("Curvy")]
    [TaskDescription("Gets a next Control Point or Segment GameObject")]
    [TaskIcon("CurvyIcon.png")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=65")]
    [RequiredComponent(typeof(CurvySpline))]
    public class GetNextCPoint : Action
    {
        public GetCPointType type;
        [Tooltip("The Spline to address")]
        public SharedTransform target;
		/// <summary>
		/// Read on every update and written back in pingpong mode, so the next call continues in
		/// the reversed direction.
		/// </summary>
		public SharedBool dir;

        [Tooltip("Store the Control Point")]
        public SharedTransform storetransfrom;
		Transform tran;
        public enum GetCPointType
        {

            line,
            pingpong,
            loop
        }

		public override TaskStatus OnUpdate()
        {	
		// Cleared each update so a result from a previous call cannot lead to Success.
		tran = null;
            GameObject go = target.Value ? target.Value.gameObject : null;
	 
            if(go)
            {
               GTATriger trigger = go.GetComponent<GTATriger>();
              if(trigger)
              {
			     if (dir.Value)
                  {
                      
                       // line at the last point gives no result, so the task fails there.
                       if (type == GetCPointType.line)
                       {
                           if (trigger.islast)
                           {
                               tran = null;
                           }
						     else
                           {
						      tran = trigger.next.transform;	
                           }
                       }
                       // loop takes next whether or not the point is last, so at the last point
                       // the result is whatever its next link holds.
                       if (type == GetCPointType.loop)
                       {   
					     if (trigger.islast)
                           {
						      tran = trigger.next.transform;
                           }
                           else
                           {
                         	tran = trigger.next.transform;	
                           }
                       }

                       // pingpong at the last point flips dir to false and returns previous. With
                       // points A, B, C and B as C's previous, a call on C returns B.
                       if (type == GetCPointType.pingpong)
                       {
                            if(trigger.islast)
                            {
							dir.Value = false;
                           tran = trigger.previous.transform;
                             }
                             else
                            {
						      tran = trigger.next.transform;	
                            }
                       }
                  }
                else
                  {
                       // Backward line at the first point gives no result and fails.
                       if (type == GetCPointType.line)
                       {
						     if (trigger.isfrist)
                           {
						   tran =  null;
                           }
                           else
                           {
						      tran = trigger.previous.transform;	
                           }
                       }
                       if (type == GetCPointType.loop)
                       {
                            
						      
                             if (trigger.isfrist)
                           {
						      tran = trigger.previous.transform;
                           }
                           else
                           {
                         	tran = trigger.previous.transform;	
                           }
                       }
                       // Backward pingpong at the first point flips dir to true and returns next.
                       if (type == GetCPointType.pingpong)
                       {
						     if (trigger.isfrist)
                           {
						   dir.Value=true;
						    tran = trigger.next.transform;
                           }
                           else
                           {
						      tran = trigger.previous.transform;	
                           }
                         
                       }
                  }
                 }

            // Reached only when the target has a GTATriger; a null choice falls through to
            // Failure.
            if (tran != null)
            {
                 storetransfrom.Value = tran;
                    
            return TaskStatus.Success;
            }

            }
            return TaskStatus.Failure;
                
		}
            
		

        public override void OnReset()
        {
        }

    }
}
