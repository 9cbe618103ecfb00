/*
 * Tests car, camera, trigger and node-graph task components by setting inputs and physics values
 * by hand, advancing time with Run and Frame, then asserting transforms, velocities and state.
 * Each test builds its own objects through the World helpers Add and Ui. The Probe component
 * records which messages and notifications reach it, so tests can check their order and payload.
 * NotificationCenter.DefaultCenter is the shared channel, used both to post camera and bus events
 * and to observe them.
 */
using System.Collections.Generic;
using System.Linq;
using Car;
using NodeCanvas.Framework;
using UnityEngine;
using Xunit;
using static UnityEngine.EngineHost;
using static UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;

public class DrivingTests : World
{
    /// <summary>
    /// Records received messages in arrival order. Ping appends the sender's name followed by the
    /// notification data.
    /// </summary>
    class Probe : MonoBehaviour
    {
        public List<string> got = new List<string>();
        void OnWheelHitEnter() { got.Add("enter"); }
        void OnWheelHitExit() { got.Add("exit"); }
        void BusPeopleGoInOver() { got.Add("over"); }
        void Ping(NotificationCenter.Notification n) { got.Add(n.sender.name + n.data); }
    }

    /// <summary>
    /// Compares vectors within 0.01 units so float drift across physics steps does not fail a test,
    /// and reports the actual value on failure.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, actual.ToString());
    }

    /// <summary>
    /// Builds an object named root with a BoxCollider child called Body, so a test can pass a
    /// collider whose root name identifies the vehicle or obstacle.
    /// </summary>
    static Collider Body(string root)
    {
        return Ui("Body", Ui(root).transform, typeof(BoxCollider)).GetComponent<BoxCollider>();
    }

    [Fact]
    public void CamerasFollowSwitchAndClamp()
    {
        var car = Add<Rigidbody>();
        var cam = Add<Camera2d>();
        cam.target = car.transform;
        // The rig sits under a parent turned 90 degrees, so the asserts check that view offsets
        // are copied in local space.
        cam.ccamera = Ui("Rig", Ui("Turned").transform).transform;
        cam.ccamera.parent.rotation = Quaternion.Euler(0, 90, 0);
        Ui("Camera", cam.ccamera);
        // Builds four view anchors. Only index 1 gets its own offset and tilt, so choosing it
        // shows up in ccamera's local pose.
        cam.cams = Enumerable.Range(0, 4).Select(i => Ui("View").transform).ToArray();
        cam.cams[1].localPosition = Vector3.up;
        cam.cams[1].localRotation = Quaternion.Euler(20, 0, 0);
        var touch = Add<CameraTouchCtrl>();
        touch.useAutoRota = false;
        // TX and TY drive the touch orbit. The extreme TY of -10 still yields the asserted angle
        // of (-70, 30, 0).
        ETCInput.SetAxis("TX", 1);
        ETCInput.SetAxis("TY", -10);
        car.transform.position = new Vector3(5, 0, 5);
        car.velocity = Vector3.forward * 10;
        Run(1);
        Assert.Equal(car.transform.position, cam.transform.position);
        Assert.Equal(1, cam.nowIndex);
        Near(Vector3.up, cam.ccamera.localPosition);
        Assert.True(Quaternion.Angle(cam.cams[1].localRotation, cam.ccamera.localRotation) < 0.1f);
        Near(new Vector3(-70, 30, 0), touch.angle);
        Assert.Equal(touch.nowAngle.y, touch.transform.eulerAngles.y, 3);

        // A zone without the CAM tag, entered at speed 40, gives index 2 instead of its own index
        // of 3. Once tagged CAM it forces index 3, and leaving it returns the camera to 0.
        Collider zone = Add<CameraTriggerInfo>().gameObject.AddComponent<BoxCollider>();
        zone.GetComponent<CameraTriggerInfo>().index = 3;
        car.velocity = Vector3.forward * 40;
        cam.SendMessage("OnTriggerEnter", zone);
        Frame();
        Assert.Equal(2, cam.nowIndex);
        zone.tag = "CAM";
        cam.SendMessage("OnTriggerEnter", zone);
        car.velocity = Vector3.zero;
        Frame();
        Assert.Equal(3, cam.nowIndex);
        cam.SendMessage("OnTriggerExit", zone);
        Frame();
        Assert.Equal(0, cam.nowIndex);
        // After the shake and reset notifications, clearing TY and driving at 40 is expected to
        // give index 3 and zero pitch on the touch angle.
        NotificationCenter.DefaultCenter.PostNotification(null, "ShakeCamera");
        NotificationCenter.DefaultCenter.PostNotification(null, "ResetCamera");
        ETCInput.SetAxis("TY", 0);
        car.velocity = Vector3.forward * 40;
        Frame();
        Assert.Equal(3, cam.nowIndex);
        Assert.Equal(0, touch.angle.x);
    }

    [Fact]
    public void AiCarWheelMeshAndLights()
    {
        // Two chained road points. The AI heads for points[0] at (10, 0, 0) and should take
        // points[1] as its target once placed close to the first.
        var points = new[] { Add<RoadPoint>(), Add<RoadPoint>() };
        points[0].next = points[1];
        points[0].transform.position = new Vector3(10, 0, 0);
        var ai = Add<AICar>();
        var body = ai.gameObject.AddComponent<Rigidbody>();
        ai.point = points[0];
        var wheel = Add<WheelCollider>();
        wheel.center = Vector3.up;
        wheel.transform.position = new Vector3(1, 2, 3);
        wheel.transform.rotation = Quaternion.Euler(0, 30, 0);
        var mesh = Add<WheelFollow>();
        mesh.wheel = wheel;
        var lights = new[] { Add<SpriteRenderer>(), Add<SpriteRenderer>() };
        lights[0].gameObject.AddComponent<BackLight>().isRight = true;
        lights[1].gameObject.AddComponent<BackLight>();
        // Both axes are set through CrossPlatformInputManager. The asserted yaw is 50 after 0.5 s
        // and 90 after 2 s in total.
        SetAxis("Vertical", 1);
        SetAxis("Horizontal", 1);
        Run(0.5f);
        Assert.Equal(50, ai.transform.eulerAngles.y, 1);
        // The wheel mesh is expected at the collider's centre transformed to world space, with the
        // collider's rotation.
        Assert.Equal(wheel.transform.TransformPoint(Vector3.up), mesh.transform.position);
        Assert.Equal(wheel.transform.rotation, mesh.transform.rotation);
        Run(1.5f);
        Assert.Equal(90, ai.transform.eulerAngles.y, 1);
        Near(new Vector3(10, -200, 0), body.velocity);
        ai.transform.position = new Vector3(8, 0, 0);
        Frame();
        Assert.Same(points[1], ai.point);
        // Rounded alpha shows which back light is lit. With Horizontal at 1 only the isRight light
        // is lit; with -1 only the other one is.
        Assert.Equal(new[] { 1f, 0 }, lights.Select(l => Mathf.Round(l.color.a)));
        SetAxis("Horizontal", -1);
        Run(2);
        Assert.Equal(new[] { 0f, 1 }, lights.Select(l => Mathf.Round(l.color.a)));
    }

    [Fact]
    public void TriggersAlignSignalOpenAndTip()
    {
        // With keep set, entering the lane snaps the car to x 0 and turns its velocity of 5 to
        // point along z. The car stays at x 0 while inside the lane. After the front trigger
        // reports a Wall, re-entering leaves target null.
        var lane = Add<PositionFixedTrigger>();
        lane.frontTrigger = Add<ParkTriger>();
        lane.keep = true;
        Collider body = Body("SmallCar");
        var car = body.transform.root.gameObject.AddComponent<Rigidbody>();
        car.transform.position = new Vector3(2, 0, 5);
        car.transform.eulerAngles = new Vector3(0, 20, 0);
        car.velocity = Vector3.right * 5;
        lane.SendMessage("OnTriggerEnter", body);
        Near(new Vector3(0, 0, 5), car.transform.position);
        Near(new Vector3(0, 0, 5), car.velocity);
        car.transform.position = new Vector3(1, 0, 6);
        Run(0.6f);
        Near(new Vector3(0, 0, 6), car.transform.position);
        lane.SendMessage("OnTriggerExit", body);
        lane.frontTrigger.SendMessage("OnTriggerEnter", Body("Wall"));
        lane.SendMessage("OnTriggerEnter", body);
        Assert.Null(lane.target);

        var rcc = Add<RCCCarControllerV2>();
        rcc.gameObject.AddComponent<BoxCollider>();
        // The wheel carries WheelColiiderEnter. Moving groundHit across two probes and then to
        // null must give each probe exactly enter followed by exit.
        var wheel = Ui("Wheel", rcc.transform, typeof(WheelCollider), typeof(WheelColiiderEnter)).GetComponent<WheelCollider>();
        var ground = new[] { Add<Probe>(), Add<Probe>() };
        foreach (Probe p in ground)
        {
            wheel.groundHit = new WheelHit { collider = p.gameObject.AddComponent<BoxCollider>() };
            Run(0.1f);
        }
        wheel.groundHit = null;
        Run(0.1f);
        Assert.All(ground, p => Assert.Equal(new[] { "enter", "exit" }, p.got));

        // The door is expected to end up with the station's parent as its own parent. Entering it
        // scales both door tweens to one within 0.5 s.
        var station = Ui("Station", Ui("Stop").transform).transform;
        var door = Ui("Door", station).AddComponent<StationDoor>();
        door.doors = new[] { Add<UITween>(), Add<UITween>() };
        Assert.Same(station.parent, door.transform.parent);
        door.SendMessage("OnTriggerEnter", body);
        Run(0.5f);
        Assert.All(door.doors, d => Assert.Equal(Vector3.one, d.transform.localScale));

        // Two tips share the Dialog tip. The first, entered before nowlevel is set to 2, is
        // destroyed; the second stays. Only one InfoWindowsCtrl exists afterwards.
        var tips = new[] { Add<TipTrigrt>(), Add<TipTrigrt>() };
        tips[0].tip = tips[1].tip = "Dialog";
        tips[0].SendMessage("OnTriggerEnter", body);
        Main.Sington().GetUserData().nowlevel = 2;
        tips[1].SendMessage("OnTriggerEnter", body);
        Frame();
        Assert.Single(Object.FindObjectsOfType<InfoWindowsCtrl>());
        Assert.True(tips[0] == null && tips[1] != null);
    }

    /// <summary>
    /// Wraps a float, 0 by default, in a blackboard parameter for the task inputs and outputs
    /// below.
    /// </summary>
    static BBParameter<float> F(float v = 0)
    {
        return new BBParameter<float>(v);
    }

    [Fact]
    public void CarTasksAsAGraphRunsThem()
    {
        // Sets the first car record's nowLevel to 2 and expects LoadCarData to write the six
        // listed stats. An unknown car name must leave the outputs untouched, shown by oldspeed
        // staying at 1.
        Main.Sington().GetAnyData<GameDataEditor.GDECarData>("Car")[0].nowLevel = 2;
        var load = new LoadCarData { carName = new BBParameter<string>("car1") };
        var values = new[] { load.oldspeed = F(), load.rotateForce = F(), load.hp = F(), load.maxhp = F(), load.gas = F(), load.maxgas = F() };
        Assert.Equal(Status.Success, load.ExecuteAction(null));
        Assert.Equal(new[] { 78f, 26, 120, 120, 35, 35 }, values.Select(p => p.value));
        load.carName.value = "nocar";
        load.oldspeed.value = 1;
        load.ExecuteAction(null);
        Assert.Equal(1, load.oldspeed.value);

        var rcc = Add<RCCCarControllerV2>();
        var rb = rcc.gameObject.AddComponent<Rigidbody>();
        rb.velocity = Vector3.forward * 60;
        rb.angularVelocity = new Vector3(1, 2, 3);
        // FixRotation, TimeMoveZero and AddTime run together for 50 frames. Gas is expected to
        // drop from 35 to about 34.51 and motorInput to follow inputDir. Angular velocity should
        // keep only its x part and velocity settle at 30 forward. The timer should reach 0 and the
        // clock about 0.98.
        var drive = new FixRotation { oldSpeed = load.oldspeed, boostSpeed = F(90), boostForce = F(), inputDir = F(-0.5f), gas = load.gas, boost = new BBParameter<bool>(true) };
        var timer = new TimeMoveZero { timer = F(0.5f) };
        var clock = new AddTime { time = F() };
        for (int i = 0; i < 50; i++)
        {
            drive.ExecuteAction(rcc);
            timer.ExecuteAction(null);
            clock.ExecuteAction(null);
            Frame();
        }
        Assert.Equal(34.51f, load.gas.value, 2);
        Assert.Equal(-0.5f, rcc.motorInput);
        Near(new Vector3(1, 0, 0), rb.angularVelocity);
        Near(Vector3.forward * 30, rb.velocity);
        Assert.Equal(90, rcc.maxspeed);
        Assert.Equal(0, timer.timer.value);
        Assert.Equal(0.98f, clock.time.value, 2);
        // With boost off, maxspeed falls back to oldSpeed, which shares its parameter with
        // load.oldspeed and so is still 1 from the failed load.
        drive.boost.value = false;
        Frame();
        Assert.Equal(1, rcc.maxspeed);
        drive.EndAction(null);

        rb.velocity = Vector3.zero;
        // After BoostCar runs for one second and EndAction is called, another second must still
        // leave the speed at 10 forward.
        var boost = new BoostCar { force = F(10) };
        boost.ExecuteAction(rcc);
        Run(1);
        boost.EndAction(null);
        Run(1);
        Near(Vector3.forward * 10, rb.velocity);

        var part = Ui("Part");
        // Listing the same part twice yields two clones. Each is launched with a vertical speed in
        // [20, 30), no x speed and an angular velocity limit of 100. One Boom clone is also
        // created.
        new BreakCar { bodyList = new BBParameter<List<GameObject>>(new List<GameObject> { part, part }), expoEffect = new BBParameter<GameObject>(Ui("Boom")) }.ExecuteAction(rcc);
        Assert.NotNull(GameObject.Find("Boom(Clone)"));
        Assert.Equal(2, Object.FindObjectsOfType<Rigidbody>().Count(r => r.name == "Part(Clone)" && r.velocity.y >= 20 && r.velocity.y < 30 && r.velocity.x == 0 && r.maxAngularVelocity == 100));

        // AutoStopCar is expected to remove control, enable autoBreak and set drag to 1.
        // PostNotification then delivers the rig as sender and 7 as data to the Ping observer.
        new AutoStopCar().ExecuteAction(rcc);
        Assert.True(!rcc.canControl && rcc.autoBreak && rb.drag == 1);
        var probe = Add<Probe>();
        NotificationCenter.DefaultCenter.AddObserver(probe, "Ping");
        new PostNotification { messName = new BBParameter<string>("Ping"), value = new BBParameter<object>(7) }.ExecuteAction(rcc);
        Assert.Equal(new[] { rcc.name + 7 }, probe.got);
    }

    [Fact]
    public void BusPassengersBoardEveryTwoSeconds()
    {
        // Seven dancers start, and three or four remain after 0.2 s. That remaining count sets how
        // long the boarding below lasts.
        var mission = Add<BusParkMission>();
        mission.list = Enumerable.Range(0, 7).Select(i => Add<DancePeople>()).ToList();
        var stop = Add<BusRoadInfo>();
        stop.list = new[] { Ui("Door").transform };
        stop.list[0].position = Vector3.forward;
        var door = Add<UITween>();
        door.tweenName = "OpenBusDoor";
        var probe = Add<Probe>();
        NotificationCenter.DefaultCenter.AddObserver(probe, "BusPeopleGoInOver");
        Run(0.2f);
        int left = mission.list.Count;
        Assert.InRange(left, 3, 4);

        // ParkOK opens the door tween, and one passenger is hidden every two seconds. After a
        // further 2 * left - 2 seconds the mission is destroyed, BusPeopleGoInOver has arrived
        // once and the door is closed.
        mission.SendMessage("ParkOK", stop.gameObject);
        Run(1);
        Assert.Equal(Vector3.one, door.transform.localScale);
        Assert.Equal(1, mission.list.Count(p => !p.gameObject.activeSelf));
        Run(2);
        Assert.Equal(2, mission.list.Count(p => !p.gameObject.activeSelf));
        Assert.Empty(probe.got);
        Run(2 * left - 2);
        Assert.True(mission == null);
        Assert.Equal(new[] { "over" }, probe.got);
        Assert.Equal(Vector3.zero, door.transform.localScale);
    }
}
