/*
 * Fires animation events and notifications at a fresh npc and checks where they arrive. The Punch
 * message must leave the word Punch in the console output, and ManEvents must pass Punch and
 * Punched on to the tree's events with their argument. PostNotification must deliver the owner's
 * transform and sendObj to an observer, and PeopleTreeEx must bind its Body and 战斗目标 into the
 * referenced tree.
 */
using System.IO;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Samples;
using UnityEngine;
using Xunit;

public class EventTests
{
    readonly GameObject npc = new GameObject("npc");

    [Fact]
    public void AIPeoplePunchEventPlaysThePunchSound()
    {
        npc.AddComponent<AIPeople>();
        var console = new StringWriter();
        TextWriter standard = System.Console.Out;
        System.Console.SetOut(console);
        npc.SendMessage("Punch", "left");
        // Put back before the assertion, so a failure still leaves later output on the real
        // console.
        System.Console.SetOut(standard);
        Assert.Contains("Punch", console.ToString());
    }

    [Fact]
    public void ManEventsRaiseTheTreeEventsWithTheirArgument()
    {
        npc.AddComponent<ManEvents>();
        var tree = npc.AddComponent<BehaviorTree>();
        string received = "";
        tree.RegisterEvent<object>("Punch", arg => received += "Punch " + arg + ";");
        tree.RegisterEvent<object>("Punched", arg => received += "Punched " + arg + ";");
        npc.SendMessage("Punch", "left");
        npc.SendMessage("Punched", "right");
        Assert.Equal("Punch left;Punched right;", received);
    }

    [Fact]
    public void PostNotificationDeliversThisTransformAndSendObj()
    {
        var task = new PostNotification();
        var payload = task.sendObj.Value = new GameObject("payload");
        // Uses a name no other code uses: DefaultCenter is static and keeps every observer ever
        // added, so a common name would also reach other observers.
        task.messName.Value = "EventTests.Alarm";
        Component sender = null;
        object data = null;
        NotificationCenter.DefaultCenter.AddObserver("EventTests.Alarm", (from, value) => { sender = from; data = value; });
        Assert.Equal(TaskStatus.Success, Host.Run(task, npc));
        // Same, not Equal: the sender must be the owner's own transform.
        Assert.Same(npc.transform, sender);
        Assert.Same(payload, data);
    }

    [Fact]
    public void PeopleTreeExHandsBodyAndFightTargetToTheReferencedTree()
    {
        var task = new PeopleTreeEx();
        task.referencedTree = new GameObject("people tree").AddComponent<BehaviorTree>();
        task.Body.Value = npc;
        task.战斗目标.Value = new GameObject("enemy").transform;
        Host.Run(task, npc);
        // The tree must hold the task's own variable objects, not copies, so a later write on
        // either side is seen by both.
        Assert.Same(task.Body, task.referencedTree.GetVariable("Body"));
        Assert.Same(task.战斗目标, task.referencedTree.GetVariable("战斗目标"));
    }
}
