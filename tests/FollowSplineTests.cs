/*
 * Runs FollowSpline over a fixed two-segment spline for a set number of frames and checks the
 * mover's place, the status and the stored values. Position and speed are in TF unless mode and
 * moveMode are Absolute. The tree binds storeTF or storeDirection only where a test reads it back.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Curvy;
using FluffyUnderware.Curvy;
using UnityEngine;
using Xunit;

public class FollowSplineTests
{
    readonly GameObject mover = new GameObject("mover");
    readonly GameObject splineObject = new GameObject("spline");
    readonly CurvySpline spline;
    readonly BehaviorTree tree = new GameObject("tree").AddComponent<BehaviorTree>();

    // Two segments, 10 and 30 units long, each half of TF.
    public FollowSplineTests()
    {
        Time.deltaTime = 0.1f;
        spline = splineObject.AddComponent<CurvySpline>();
        spline.Add(new Vector3(0, 0, 0));
        spline.Add(new Vector3(10, 0, 0));
        spline.Add(new Vector3(10, 0, 30));
    }

    FollowSpline Follow(float position, float speed, CurvyClamping clamping)
    {
        var task = new FollowSpline();
        task.targetSpline.Value = splineObject;
        task.Position.Value = position;
        task.speed.Value = speed;
        task.clamping = clamping;
        return task;
    }

    [Fact]
    public void MovesInTFPerSecondAndLoopsRound()
    {
        // 0.75 + 0.5 × 0.1 × 6 = 1.05, which Loop wraps to 0.05: a tenth of the 10-unit first
        // segment, (1,0,0). storeDirection is unbound, so it stays 0.
        var task = Follow(0.75f, 0.5f, CurvyClamping.Loop);
        tree.SetVariable("TF", task.storeTF);
        Assert.Equal(TaskStatus.Running, Host.Run(task, mover, 6));
        Host.Near(new Vector3(1, 0, 0), mover.transform.position);
        Assert.Equal(0.05f, task.storeTF.Value, 3);
        Assert.Equal(0, task.storeDirection.Value);
    }

    [Fact]
    public void AbsoluteModeTakesPositionAndSpeedInWorldUnits()
    {
        // Starting 5 units in and moving 10 × 0.1 × 10 = 10 more gives 15 of 40, which is 5 units
        // up the second segment from (10,0,0).
        var task = Follow(5, 10, CurvyClamping.Clamp);
        task.mode = AlignToSpline.AlignMode.Absolute;
        task.moveMode = AlignToSpline.AlignMode.Absolute;
        Assert.Equal(TaskStatus.Running, Host.Run(task, mover, 10));
        Host.Near(new Vector3(10, 0, 5), mover.transform.position);
    }

    [Fact]
    public void ClampHoldsAtTheEndAndSucceeds()
    {
        var task = Follow(0.9f, 0.5f, CurvyClamping.Clamp);
        Assert.Equal(TaskStatus.Success, Host.Run(task, mover, 10));
        Host.Near(new Vector3(10, 0, 30), mover.transform.position);
    }

    [Fact]
    public void PingPongTurnsBackAndStoresTheDirection()
    {
        // Three frames of 0.05 from 0.9 go up to 1 and 0.05 back. That is TF 0.95, 90% of the
        // 30-unit segment, (10,0,27), with direction -1.
        var task = Follow(0.9f, 0.5f, CurvyClamping.PingPong);
        tree.SetVariable("Direction", task.storeDirection);
        Assert.Equal(TaskStatus.Running, Host.Run(task, mover, 3));
        Assert.Equal(-1, task.storeDirection.Value);
        Host.Near(new Vector3(10, 0, 27), mover.transform.position);
    }

    [Fact]
    public void DynamicModeKeepsItsPlaceWhenAControlPointIsAdded()
    {
        // One frame: 0.25 + 0.01 = TF 0.26, local 0.52 on the first segment, (5.2,0,0).
        var task = Follow(0.25f, 0.1f, CurvyClamping.Clamp);
        task.dynamic.Value = true;
        Host.Run(task, mover);
        Host.Near(new Vector3(5.2f, 0, 0), mover.transform.position);
        // There are now three segments. Kept at local 0.52 (TF 0.173), one more 0.01 TF gives
        // local 0.55, (5.5,0,0); TF 0.27 taken as a plain number would give local 0.81, (8.1,0,0).
        spline.Add(new Vector3(40, 0, 30));
        task.OnUpdate();
        Host.Near(new Vector3(5.5f, 0, 0), mover.transform.position);
    }

    [Fact]
    public void FailsWithoutASplineOrWithOneControlPoint()
    {
        var task = Follow(0, 0.5f, CurvyClamping.Clamp);
        // This object has no CurvySpline. The second case has a spline with one control point,
        // which IsInitialized rejects.
        task.targetSpline.Value = new GameObject("no spline");
        Assert.Equal(TaskStatus.Failure, Host.Run(task, mover));

        var single = new GameObject("single");
        single.AddComponent<CurvySpline>().Add(Vector3.zero);
        task = Follow(0, 0.5f, CurvyClamping.Clamp);
        task.targetSpline.Value = single;
        Assert.Equal(TaskStatus.Failure, Host.Run(task, mover));
    }
}
