/*
 * Forwards Punch and Punched calls, with their type string, as same-named events to this
 * GameObject's BehaviorTree.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;

public class ManEvents : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void Punch(string type)
    {
        GetComponent<BehaviorTree>().SendEvent<object>("Punch",type);
    }
    void Punched(string type)
    {
        GetComponent<BehaviorTree>().SendEvent<object>("Punched",type);
    }
}
