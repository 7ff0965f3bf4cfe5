using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

// The host's part in the tests: runs a task as the tree does.
static class Host
{
    // Owner set, OnStart, then OnUpdate each frame while it returns Running, up to frames.
    public static TaskStatus Run(Task task, GameObject owner, int frames = 1)
    {
        task.gameObject = owner;
        task.OnStart();
        TaskStatus status = TaskStatus.Running;
        for (int frame = 0; frame < frames && status == TaskStatus.Running; frame++)
            status = task.OnUpdate();
        return status;
    }

    public static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.001f, "expected " + expected + ", was " + actual);
}
