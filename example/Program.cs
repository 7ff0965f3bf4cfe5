// The host's part: builds one scene, runs each task as the tree would, fires the animation
// events, and prints one line a script.
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Curvy;
using BehaviorDesigner.Samples;
using FluffyUnderware.Curvy;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Shared owner of every run, so each task starts where the earlier runs left this object and
    /// its components.
    /// </summary>
    static readonly GameObject npc = new GameObject("npc");

    // Owner set, OnStart, then OnUpdate each frame while it returns Running, up to 100 frames.
    static TaskStatus Run(Task task, System.Action eachFrame = null)
    {
        task.gameObject = npc;
        task.OnStart();
        TaskStatus status = TaskStatus.Running;
        for (int frame = 0; frame < 100 && status == TaskStatus.Running; frame++)
        {
            status = task.OnUpdate();
            // Runs after OnUpdate, so it also sees the frame that ended the run.
            eachFrame?.Invoke();
        }
        return status;
    }

    static void Print(string script, object line) => System.Console.WriteLine(script + ": " + line);

    static void Main()
    {
        // Time is static, so every frame of every run below counts as half a second.
        Time.deltaTime = 0.5f;
        npc.AddComponent<AIPeople>();
        npc.AddComponent<ManEvents>();
        var tree = npc.AddComponent<BehaviorTree>();
        var body = npc.AddComponent<Rigidbody>();
        // SmallTasksTests expect NPCGunModeMove to keep y, so the printed velocity should still
        // show -1 there.
        body.velocity = new Vector3(0, -1, 0);
        var enemy = new GameObject("enemy");
        enemy.transform.position = new Vector3(8, 0, 6);
        var gun = new GameObject("gun");

        var path = new GameObject("path");
        // Two 10-unit segments, each half of TF: TF 0.5 is (10,0,0) and TF 1 is (10,0,10).
        var spline = path.AddComponent<CurvySpline>();
        spline.Add(new Vector3(0, 0, 0));
        spline.Add(new Vector3(10, 0, 0));
        spline.Add(new Vector3(10, 0, 10));
        var follow = new FollowSpline { clamping = CurvyClamping.Clamp };
        follow.targetSpline.Value = path;
        // Speed is in TF per second, as FollowSplineTests measure it, so each frame moves 0.5 ×
        // 0.5 = 0.25 TF, which is five units here.
        follow.speed.Value = 0.5f;
        follow.setOrientation.Value = true;
        // The binding matters: FollowSplineTests show that an unbound store field is left at 0.
        tree.SetVariable("TF", follow.storeTF);
        string positions = "";
        Print("FollowSpline", Run(follow, () => positions += " " + npc.transform.position) + ", positions" + positions + ", TF " + follow.storeTF.Value + ", facing " + npc.transform.forward);

        var waypoints = new GTATriger[3];
        for (int i = 0; i < waypoints.Length; i++)
            waypoints[i] = new GameObject("wp" + i).AddComponent<GTATriger>();
        waypoints[0].next = waypoints[2].previous = waypoints[1];
        waypoints[1].next = waypoints[2];
        waypoints[1].previous = waypoints[0];
        waypoints[0].isfrist = waypoints[2].islast = true;
        // The ends are open and marked only by the flags. Traced against GetNextCPointTests, the
        // walk gives wp1 and wp2, turns to wp1 and wp0, then turns again to wp1; dir is the one
        // instance this task holds for all five runs.
        var walk = new GetNextCPoint { type = GetNextCPoint.GetCPointType.pingpong, dir = true };
        walk.target.Value = waypoints[0].transform;
        string names = "wp0";
        for (int step = 0; step < 5 && Run(walk) == TaskStatus.Success; step++)
            names += " -> " + (walk.target.Value = walk.storetransfrom.Value).gameObject.name;
        Print("GetNextCPoint", "pingpong " + names);

        var around = new NPCCreatPosFromTarget();
        around.target.Value = enemy.transform;
        around.Distance.Value = 5;
        // SmallTasksTests expect a point 5 units from the target at the target's height, so here
        // it lies on the circle of radius 5 round (8,0,6), with y 0.
        Print("NPCCreatPosFromTarget", Run(around) + ", " + around.newPosition.Value);

        var gunMove = new NPCGunModeMove();
        gunMove.fightTarget.Value = enemy.transform;
        gunMove.fireTarget.Value = new GameObject("aim").transform;
        gunMove.offset.Value = new Vector3(0, 1.5f, 0);
        gunMove.runSpeed.Value = 4;
        // npc starts where FollowSpline left it, not at the origin. The aim should land on
        // (8,1.5,6), the fight target plus the offset.
        gunMove.targetPosition.Value = new Vector3(6, 0, 8);
        Print("NPCGunModeMove", Run(gunMove) + ", velocity " + body.velocity + ", aim at " + gunMove.fireTarget.Value.position);

        var gunEmpty = new IsGunEmpty();
        var objectEmpty = new ObjectIsEmpty();
        gunEmpty.gun.Value = objectEmpty.obj.Value = gun;
        string gunPresent = "gun present " + Run(gunEmpty);
        // Order matters: both tasks see the gun inactive before it is destroyed. Per
        // SmallTasksTests, that gives Success for IsGunEmpty but Failure for ObjectIsEmpty.
        gun.SetActive(false);
        Print("IsGunEmpty", gunPresent + ", inactive " + Run(gunEmpty));
        string gunInactive = "gun inactive " + Run(objectEmpty);
        GameObject.Destroy(gun);
        Print("ObjectIsEmpty", gunInactive + ", destroyed " + Run(objectEmpty));

        Print("LoadPeopleData", Run(new LoadPeopleData()));

        var post = new PostNotification();
        post.messName.Value = "EnemySeen";
        post.sendObj.Value = enemy;
        string arrived = "nothing";
        // DefaultCenter is static, so this observer outlives the run. The sender is the owner's
        // transform, so arrived should read npc sent enemy.
        NotificationCenter.DefaultCenter.AddObserver("EnemySeen", (sender, data) => arrived = sender.gameObject.name + " sent " + ((GameObject)data).name);
        Print("PostNotification", Run(post) + ", the observer of EnemySeen got: " + arrived);

        string treeEvents = "";
        tree.RegisterEvent<object>("Punch", arg => treeEvents += " Punch " + arg);
        tree.RegisterEvent<object>("Punched", arg => treeEvents += " Punched " + arg);
        // There is no newline: what AIPeople writes for Punch ends this line.
        System.Console.Write("AIPeople: Punch animation event: ");
        // The message is offered to every component of npc, so AIPeople and ManEvents can both
        // answer the same Punch.
        npc.SendMessage("Punch", "jab");
        npc.SendMessage("Punched", "hook");
        Print("ManEvents", "the tree got" + treeEvents);

        var reference = new PeopleTreeEx { referencedTree = new GameObject("people tree").AddComponent<BehaviorTree>() };
        reference.Body.Value = npc;
        reference.战斗目标.Value = enemy.transform;
        // GetVariable returns the very objects the task held, so this prints npc and enemy.
        Print("PeopleTreeEx", Run(reference) + ", the referenced tree holds Body " + ((SharedGameObject)reference.referencedTree.GetVariable("Body")).Value.name
            + " and 战斗目标 " + ((SharedTransform)reference.referencedTree.GetVariable("战斗目标")).Value.gameObject.name);
    }
}
