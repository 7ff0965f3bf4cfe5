/*
 * Runs the small tasks one Host.Run at a time on a fresh npc and checks their statuses on
 * unassigned, inactive or destroyed objects and the values they write. A task instance is rerun
 * after its inputs change, so each assertion depends on the lines before it.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

public class SmallTasksTests
{
    readonly GameObject npc = new GameObject("npc");

    [Fact]
    public void LoadPeopleDataSucceedsAtOnce()
    {
        Assert.Equal(TaskStatus.Success, Host.Run(new LoadPeopleData(), npc));
    }

    [Fact]
    public void IsGunEmptySucceedsWhenTheGunIsUnassignedInactiveOrDestroyed()
    {
        var task = new IsGunEmpty();
        // gun.Value is still null here.
        Assert.Equal(TaskStatus.Success, Host.Run(task, npc));
        var gun = task.gun.Value = new GameObject("gun");
        Assert.Equal(TaskStatus.Failure, Host.Run(task, npc));
        gun.SetActive(false);
        Assert.Equal(TaskStatus.Success, Host.Run(task, npc));
        // Made active again before the Destroy, so the last Success comes from destruction alone.
        gun.SetActive(true);
        GameObject.Destroy(gun);
        Assert.Equal(TaskStatus.Success, Host.Run(task, npc));
    }

    [Fact]
    public void ObjectIsEmptySucceedsWhenDestroyedNotWhenInactive()
    {
        var task = new ObjectIsEmpty();
        var obj = task.obj.Value = new GameObject("obj");
        obj.SetActive(false);
        // Unlike IsGunEmpty, this task does not count an inactive object as empty.
        Assert.Equal(TaskStatus.Failure, Host.Run(task, npc));
        GameObject.Destroy(obj);
        Assert.Equal(TaskStatus.Success, Host.Run(task, npc));
    }

    [Fact]
    public void NPCCreatPosFromTargetPicksAPointDistanceAwayOnTheHorizontalPlane()
    {
        var task = new NPCCreatPosFromTarget();
        // A marker value, to show that a failed run leaves newPosition alone.
        task.newPosition.Value = new Vector3(1, 2, 3);
        Assert.Equal(TaskStatus.Failure, Host.Run(task, npc));
        Assert.Equal(new Vector3(1, 2, 3), task.newPosition.Value);

        var target = task.target.Value = new GameObject("target").transform;
        target.position = new Vector3(3, 2, -1);
        // The target is turned 30 degrees and raised to y 2, yet the offset must still be level
        // and 5 long, whichever point is chosen.
        target.rotation = Quaternion.Euler(0, 30, 0);
        task.Distance.Value = 5;
        for (int run = 0; run < 10; run++)
        {
            Assert.Equal(TaskStatus.Success, Host.Run(task, npc));
            Vector3 offset = task.newPosition.Value - target.position;
            Assert.Equal(0, offset.y, 3);
            Assert.Equal(5, Vector3.Distance(Vector3.zero, offset), 3);
        }
    }

    [Fact]
    public void NPCGunModeMoveRunsAtTheTargetPositionAimingAtTheFightTarget()
    {
        var body = npc.AddComponent<Rigidbody>();
        body.velocity = new Vector3(0, -2, 0);
        var task = new NPCGunModeMove();
        task.fireTarget.Value = new GameObject("aim").transform;
        // fireTarget alone is not enough: without fightTarget the task fails.
        Assert.Equal(TaskStatus.Failure, Host.Run(task, npc));

        task.fightTarget.Value = new GameObject("enemy").transform;
        task.fightTarget.Value.position = new Vector3(10, 0, 5);
        task.offset.Value = new Vector3(0, 1.5f, 0);
        task.runSpeed.Value = 4;
        task.arriveDistance.Value = 0.5f;
        task.targetPosition.Value = new Vector3(3, 7, 4);
        Assert.Equal(TaskStatus.Success, Host.Run(task, npc));
        Host.Near(new Vector3(10, 1.5f, 5), task.fireTarget.Value.position);
        // From the origin, (3,7,4) is (3,4) away on the level, a length of 5. Scaling by 4/5 gives
        // x 2.4 and z 3.2, and y keeps -2.
        Host.Near(new Vector3(2.4f, -2, 3.2f), body.velocity);

        // Arrived: the velocity is left alone.
        npc.transform.position = new Vector3(3, 0, 3.7f);
        body.velocity = Vector3.zero;
        // npc at (3,0,3.7) is 0.3 from (3,7,4) on the level but 7 below it, yet counts as within
        // arriveDistance 0.5, so the distance is taken on the level.
        Assert.Equal(TaskStatus.Success, Host.Run(task, npc));
        Host.Near(Vector3.zero, body.velocity);
    }
}
