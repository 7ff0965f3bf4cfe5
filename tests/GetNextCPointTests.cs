/*
 * Checks GetNextCPoint, one step per run, over three triggers whose ends are also linked to each
 * other. Since no link is null, a stop under line or a turn under pingpong cannot come from a
 * missing link. Step presets storetransfrom to the before marker, so a failed step that leaves it
 * alone still reads before.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Curvy;
using UnityEngine;
using Xunit;

public class GetNextCPointTests
{
    readonly GTATriger first, middle, last;
    readonly Transform before = new GameObject("before").transform;

    // first - middle - last, the ends linked to each other.
    public GetNextCPointTests()
    {
        first = new GameObject("first").AddComponent<GTATriger>();
        middle = new GameObject("middle").AddComponent<GTATriger>();
        last = new GameObject("last").AddComponent<GTATriger>();
        first.isfrist = last.islast = true;
        // With the next two lines, next runs first, middle, last, first, and previous runs the
        // other way round.
        first.next = last.previous = middle;
        middle.next = first.previous = last;
        middle.previous = last.next = first;
    }

    /// <summary>
    /// dir is a SharedBool: a bool argument becomes a new one through the implicit operator, while
    /// passing an instance lets the caller see it change.
    /// </summary>
    GetNextCPoint Step(GetNextCPoint.GetCPointType type, GTATriger from, SharedBool dir, TaskStatus expected)
    {
        var task = new GetNextCPoint { type = type };
        task.target.Value = from.transform;
        task.dir = dir;
        task.storetransfrom.Value = before;
        Assert.Equal(expected, Host.Run(task, from.gameObject));
        return task;
    }

    [Fact]
    public void StoresTheNextTrigger()
    {
        Assert.Same(middle.transform, Step(GetNextCPoint.GetCPointType.line, first, true, TaskStatus.Success).storetransfrom.Value);
    }

    [Fact]
    public void LineStepsBackAndFailsAtEitherEndKeepingTheStoredTransform()
    {
        Assert.Same(middle.transform, Step(GetNextCPoint.GetCPointType.line, last, false, TaskStatus.Success).storetransfrom.Value);
        // Going forward from last fails even though last.next is first.
        Assert.Same(before, Step(GetNextCPoint.GetCPointType.line, last, true, TaskStatus.Failure).storetransfrom.Value);
        Assert.Same(before, Step(GetNextCPoint.GetCPointType.line, first, false, TaskStatus.Failure).storetransfrom.Value);
    }

    [Fact]
    public void LoopWrapsRoundAtEitherEnd()
    {
        Assert.Same(first.transform, Step(GetNextCPoint.GetCPointType.loop, last, true, TaskStatus.Success).storetransfrom.Value);
        Assert.Same(last.transform, Step(GetNextCPoint.GetCPointType.loop, first, false, TaskStatus.Success).storetransfrom.Value);
    }

    [Fact]
    public void PingPongTurnsTheSharedDirAtEachEnd()
    {
        // One instance serves both tasks: the turn at last sets it false, so the run from first
        // starts going back and turns it true again.
        SharedBool dir = true;
        Assert.Same(middle.transform, Step(GetNextCPoint.GetCPointType.pingpong, last, dir, TaskStatus.Success).storetransfrom.Value);
        Assert.False(dir.Value);
        Assert.Same(middle.transform, Step(GetNextCPoint.GetCPointType.pingpong, first, dir, TaskStatus.Success).storetransfrom.Value);
        Assert.True(dir.Value);
    }

    [Fact]
    public void FailsWithoutATarget() => Assert.Equal(TaskStatus.Failure, Host.Run(new GetNextCPoint(), first.gameObject));
}
