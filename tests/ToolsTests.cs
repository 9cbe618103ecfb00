/*
 * Tests transform helpers, scene tools, LineMathf geometry, Curvy spline plane meshes and
 * followers, and app utilities such as screen sleep, single instances, toggles, dialogs, version
 * actions, file caching and the SDK demo scene. Near compares vectors within 1e-3 and prints both
 * on failure; Spline builds a CurvySpline with one child control point per given position, in
 * order. Setup that must be finished before the first update goes through EngineHost.Batch, and
 * Frame or Run then advance time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolsTests : World
{
    static void Near(Vector3 e, Vector3 a) { Assert.True((e - a).magnitude < 1e-3f, e + " != " + a); }

    static CurvySpline Spline(params Vector3[] points)
    {
        var s = Add<CurvySpline>();
        foreach (Vector3 p in points) { var c = new GameObject("CP").transform; c.SetParent(s.transform); c.position = p; }
        return s;
    }

    [Fact]
    public void TransformToolsSnapAdjustAndTrack()
    {
        var snap = Add<SnapTransformValue>();
        // Each axis is rounded to the nearest unit: 1.26/0.5 = 2.52 rounds to 3 giving 1.5, -1.26
        // gives -1.5, 0.74/0.5 = 1.48 gives 0.5; 100° with 90° steps becomes 90°.
        snap.transform.localPosition = new Vector3(1.26f, -1.26f, 0.74f);
        snap.transform.localEulerAngles = new Vector3(0, 100, 0);
        snap.localPositionSnapUnit = Vector3.one * 0.5f;
        snap.localRotationSnapUnit = Vector3.one * 90;
        snap.SnapValue();
        Near(new Vector3(1.5f, -1.5f, 0.5f), snap.transform.localPosition);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), snap.transform.localRotation) < 0.01f);

        var adjust = Add<TransformAdjust>();
        // In local space, with a 90° turn about y, moving 2 along local z moves the object 2 along
        // world x.
        adjust.transform.eulerAngles = new Vector3(0, 90, 0);
        adjust.adjustValue = new Vector3(0, 0, 2);
        adjust.Adjust();
        Near(new Vector3(2, 0, 0), adjust.transform.position);
        // In world space the same value adds 2 along world z, giving (2, 0, 2).
        adjust.targetSpace = TransformAdjustSpace.World;
        adjust.Adjust();
        Near(new Vector3(2, 0, 2), adjust.transform.position);
        // Multiplying the unit scale by (2, 3, 4) gives (2, 3, 4).
        adjust.targetProperties = TransformProperties.Scale;
        adjust.targetCaculation = TransformAdjustCalculation.multiply;
        adjust.adjustValue = new Vector3(2, 3, 4);
        adjust.Adjust();
        Near(new Vector3(2, 3, 4), adjust.transform.localScale);

        var random = Add<TransformAdjustRandom>();
        // Start and end are equal, so the random result is fixed at (1, 2, 3), checked after the
        // frame below.
        random.randomStartValue = random.randomEndValue = new Vector3(1, 2, 3);

        var pivot = Add<PivotBottomOffset>();
        // The lowest vertex is at y -0.5, so at height 3 the offset is 3 + 0.5 = 3.5, and
        // grounding puts the pivot at 0.5 so that vertex rests on y 0.
        pivot.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(0, -0.5f, 0), Vector3.up } };
        pivot.transform.position = new Vector3(0, 3, 0);
        pivot.CaculateOffset();
        Assert.Equal(3.5f, pivot.offset);
        pivot.SetGroudPosition();
        Near(new Vector3(0, 0.5f, 0), pivot.transform.position);

        var track = Add<TransformTrack>();
        track.Reset();
        var target = new GameObject("Target").transform;
        target.position = new Vector3(1, 2, 3);
        target.eulerAngles = new Vector3(0, 30, 0);
        track.targetTrackPositionTransform = track.targetTrackRotationTransform = target;
        // The flag keeps x, drops y and negates z, so the target at (1, 2, 3) gives (1, 0, -3);
        // rotation is copied as is.
        track.trackPositionFlag = new Vector3(1, 0, -1);
        EngineHost.Frame();
        Near(new Vector3(1, 2, 3), random.transform.position);
        Near(new Vector3(1, 0, -3), track.transform.position);
        Assert.True(Quaternion.Angle(target.rotation, track.transform.rotation) < 0.01f);
    }

    [Fact]
    public void SceneToolsOrderReplaceAndMirror()
    {
        var order = Add<ChangeOrderByZ>();
        foreach (float z in new[] { 0f, 5f, 2f })
        {
            var c = new GameObject("z" + z).transform;
            c.SetParent(order.transform);
            c.localPosition = new Vector3(0, 0, z);
        }
        // After 0.2 seconds the children are sorted by z from highest to lowest.
        EngineHost.Run(0.2f);
        Assert.Equal("z5 z2 z0", string.Join(" ", Enumerable.Range(0, 3).Select(i => order.transform.GetChild(i).name)));

        var parent = new GameObject("Parent").transform;
        new GameObject("First").transform.SetParent(parent);
        // The replacement takes the old object's sibling index 1 of 3, its name and local
        // position; with ignoreLocalScale the prefab's scale 3 is kept instead of the old 2, and
        // the old object is destroyed.
        var old = Add<SceneObjectPrefabReplace>("Old");
        old.transform.SetParent(parent);
        old.transform.localPosition = new Vector3(1, 2, 3);
        old.transform.localScale = Vector3.one * 2;
        new GameObject("Last").transform.SetParent(parent);
        old.targetPrefab = new GameObject("Crate");
        old.targetPrefab.transform.localScale = Vector3.one * 3;
        old.ignoreLocalScale = true;
        old.Replace();
        Assert.True(old == null);
        Assert.Equal(3, parent.childCount);
        Transform copy = parent.GetChild(1);
        Assert.Equal("Old", copy.name);
        Near(new Vector3(1, 2, 3), copy.localPosition);
        Near(Vector3.one * 3, copy.localScale);

        var sphere = new GameObject("Sphere");
        sphere.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero }, uv = new[] { new Vector2(0.25f, 0.4f) } };
        sphere.AddComponent<SphereMirror>();
        EngineHost.Frame();
        // Each u is mirrored as 1 - u, so 0.25 becomes 0.75 and v stays 0.4.
        Assert.Equal(new Vector2(0.75f, 0.4f), sphere.GetComponent<MeshFilter>().mesh.uv[0]);
    }

    [Fact]
    public void LineMathfNearestPointsAndCorners()
    {
        Vector3 end = new Vector3(4, 0, 0);
        // Points are projected onto the segment from the origin to x 4; closeFirstPoint and
        // nearstForwardDistance are static and are overwritten by every call, so they are read
        // right after the call they describe.
        Near(new Vector3(1, 0, 0), LineMathf.GetNearstPointInSegment(new Vector3(1, 1, 0), Vector3.zero, end));
        Assert.True(LineMathf.closeFirstPoint);
        Near(new Vector3(3, 0, 0), LineMathf.GetNearstPointInSegment(new Vector3(3, 2, 0), Vector3.zero, end));
        Assert.False(LineMathf.closeFirstPoint);
        Assert.Equal(1f, LineMathf.nearstForwardDistance, 3);
        // A point beyond the end is clamped to the end point.
        Near(end, LineMathf.GetNearstPointInSegment(new Vector3(6, 1, 0), Vector3.zero, end));

        // next lies 60° from +x toward +z; the call returns -60 and writes the corner through ref.
        Vector3 corner = Vector3.zero, next = new Vector3(0.5f, 0, Mathf.Sqrt(3) / 2);
        Assert.Equal(-60f, LineMathf.GetVectorRightCenterVector(Vector3.up, Vector3.right, next, ref corner), 2);
        Near(new Vector3(-Mathf.Sqrt(3), 0, -1), corner);
        // The four-vector overload gives 180 for opposite directions, and a straight run right to
        // right gives 0 with the corner behind.
        Assert.Equal(180f, LineMathf.GetVectorRightCenterVector(Vector3.up, Vector3.left, Vector3.zero, Vector3.right, ref corner));
        Near(Vector3.forward, corner);
        Assert.Equal(0f, LineMathf.GetVectorRightCenterVector(Vector3.up, Vector3.right, Vector3.right, ref corner));
        Near(Vector3.back, corner);
    }

    [Fact]
    public void SplinePlaneAndFollowerRunAlongTheSpline()
    {
        CurvySplinePlaneMaker plane = null, none = null, bad = null;
        ItemFollowSpline item = null, back = null;
        int ends = 0, backEnds = 0;
        EngineHost.Batch(() =>
        {
            // Three makers: a valid four-point square, one with no spline and one with a single
            // control point.
            for (int i = 0; i < 3; i++)
            {
                var maker = Add<CurvySplinePlaneMaker>();
                maker.targetMeshFilter = maker.gameObject.AddComponent<MeshFilter>();
                maker.ExtrusionParameter = 100;
                maker.textureUnitSize = new Vector2(2, 4);
                if (i == 0) (plane = maker).targetCurvySpline = Spline(Vector3.zero, new Vector3(4, 0, 0), new Vector3(4, 0, 4), new Vector3(0, 0, 4));
                else if (i == 1) none = maker;
                else (bad = maker).targetCurvySpline = Spline(Vector3.one);
            }
            item = Add<ItemFollowSpline>();
            item.Spline = Spline(Vector3.zero, new Vector3(10, 0, 0));
            // Despite the negative speed the item still moves toward x 10 at about 5 units per
            // second, as the check between 4 and 6 after one second shows.
            item.Speed = -5;
            item.overEvents.AddListener(() => ends++);
            back = Add<ItemFollowSpline>();
            back.Spline = item.Spline;
            back.Speed = 5;
            // The second follower starts at the far end and runs backward along the same spline.
            back.InitialF = 1;
            back.Forward = false;
            back.overEvents.AddListener(() => backEnds++);
        });
        EngineHost.Frame();
        Mesh mesh = plane.targetMeshFilter.sharedMesh;
        Near(new Vector3(4, 0, 4), mesh.vertices[2]);
        Assert.Equal(4, mesh.vertices.Length);
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3 }, mesh.triangles);
        // With a texture unit of (2, 4), the corner (4, 0, 4) gets uv (4/2, 4/4) = (2, 1).
        Assert.Equal(new Vector2(2, 1), mesh.uv[2]);
        // No spline leaves no mesh; a single control point gives an empty mesh and an error about
        // needing two control points.
        Assert.Null(none.targetMeshFilter.sharedMesh);
        Assert.Empty(bad.targetMeshFilter.sharedMesh.vertices);
        Assert.Contains(EngineHost.Logs, l => l.StartsWith("Error") && l.Contains("two control points"));

        EngineHost.Run(1f);
        Assert.InRange(item.transform.position.x, 4f, 6f);
        Assert.False(item.Spline.enabled);
        Assert.Equal(0, ends + backEnds);
        // By 2.2 seconds both followers have reached their ends, each end event fired once, and
        // the forward runner faces +x.
        EngineHost.Run(1.2f);
        Assert.Equal(1, ends);
        Assert.Equal(1, backEnds);
        Near(new Vector3(10, 0, 0), item.transform.position);
        Near(Vector3.zero, back.transform.position);
        Near(Vector3.right, item.transform.forward);
    }

    [Fact]
    public void AppUtilitiesFollowFocusTogglesAndInstances()
    {
        // Of two KeepGoogleAnalyticsSingle objects named GA, the first is destroyed and the second
        // becomes nowInstance, renamed "GA_2".
        Add<ScreenSleepManager>();
        var ga = Add<KeepGoogleAnalyticsSingle>("GA");
        var ga2 = Add<KeepGoogleAnalyticsSingle>("GA");
        var toggle = Ui("Toggle", null, typeof(Toggle), typeof(ONOFF));
        var onoff = toggle.GetComponent<ONOFF>();
        onoff.on = Ui("On", toggle.transform, typeof(Image)).GetComponent<Image>();
        onoff.off = Ui("Off", toggle.transform, typeof(Image)).GetComponent<Image>();
        var label = Ui("PluginVersionText", null, typeof(Text)).GetComponent<Text>();
        Add<GetPluginVersionScript>();
        var cam = Add<Camera>("Cam");
        cam.tag = "MainCamera";
        EngineHost.Batch(() => Add<ShowCarCameraInfo>().targetPosition = new Vector3(0, 2, -5));
        EngineHost.Frame();
        Assert.True(ga == null);
        Assert.Equal("GA_2", ga2.name);
        Assert.Same(ga2, ga2.nowInstance);
        // ONOFF enables the off image while the toggle is off and swaps images after it is
        // switched on.
        Assert.True(onoff.off.enabled && !onoff.on.enabled);
        toggle.GetComponent<Toggle>().isOn = true;
        EngineHost.Frame();
        Assert.True(onoff.on.enabled && !onoff.off.enabled);
        Assert.Equal(IronSource.pluginVersion(), label.text);

        // Focus keeps the screen awake, pause returns to the system setting, and a second
        // ScreenSleepManager is destroyed within 0.5 seconds.
        EngineHost.SendToAll("OnApplicationFocus", true);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        var copy = Add<ScreenSleepManager>();
        EngineHost.SendToAll("OnApplicationPause", true);
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
        EngineHost.Run(0.5f);
        Assert.True(copy == null);
        // ShowCarCameraInfo moved the main camera to its target position.
        Near(new Vector3(0, 2, -5), cam.transform.localPosition);

        var tab = Ui("Tab", null, typeof(Button), typeof(ThreeStateButton));
        Ui("RedPoint", tab.transform, typeof(Image));
        Ui("SelectedImage", tab.transform);
        var three = tab.GetComponent<ThreeStateButton>();
        // Reset is expected to find the RedPoint and SelectedImage children, which SetChoosed and
        // SetLight then drive.
        three.Reset();
        three.SetChoosed();
        Assert.True(three.selectedObj.activeSelf && !three.redPoint.enabled);
        three.SetLight(false);
        three.SetChoosed(false);
        // After SetLight(false) and SetChoosed(false) the red point image is enabled but its
        // object is inactive, and the selection is hidden.
        Assert.True(three.redPoint.enabled && !three.redPoint.gameObject.activeSelf && !three.selectedObj.activeSelf);
    }

    [Fact]
    public void AppUtilitiesDialogsVersionActionsAndCache()
    {
        int runs = 0;
        var actions = new List<AppVersionAction.VersionAction>
        {
            new AppVersionAction.VersionAction("1.0", "1", () => runs++),
            new AppVersionAction.VersionAction("1.0", "2", () => { runs += 10; throw new InvalidOperationException(); })
        };
        // The second action throws after adding 10, and CheckAndInvoke does not let the exception
        // out.
        AppVersionAction.VersionAction.CheckAndInvoke(actions);
        Restart();
        actions.Add(new AppVersionAction.VersionAction("1.1", "1", () => runs += 100));
        AppVersionAction.VersionAction.CheckAndInvoke(actions);
        // 1 + 10 + 100 = 111: after restart only the new 1.1 action runs, so actions that already
        // ran once are not repeated.
        Assert.Equal(111, runs);

        Ui("FWindow");
        var fill = Add<FillInfo>();
        InfoWindowsCtrl.AddInfo(null, "first");
        // After two AddInfo calls only one dialog exists, under FWindow, with its ok button shrunk
        // to zero.
        InfoWindowsCtrl.AddInfo(fill.gameObject, "Contact us?", "OpenInfo", false, "ClosePanel");
        EngineHost.Frame();
        var dialog = UnityEngine.Object.FindObjectsOfType<InfoWindowsCtrl>().Single();
        Assert.Equal("FWindow", dialog.transform.parent.name);
        Assert.Equal(Vector3.zero, dialog.ok.transform.localScale);
        // Yes sends OpenInfo to the target, which opens a contact FillInfo and closes the dialog.
        dialog.yes.GetComponent<Button>().onClick.Invoke();
        EngineHost.Frame();
        Assert.True(dialog == null);
        var contact = UnityEngine.Object.FindObjectsOfType<FillInfo>().Single(f => f != fill);
        contact.transform.Find("Copy").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(contact.contactText.text, GUIUtility.systemCopyBuffer);
        contact.transform.Find("Close").GetComponent<Button>().onClick.Invoke();
        // A tip dialog whose ok sends ClosePanel closes the original fill, and the contact is
        // closed by its own Close button.
        InfoWindowsCtrl.AddInfo(fill.gameObject, "Tip", "", true, "ClosePanel");
        UnityEngine.Object.FindObjectOfType<InfoWindowsCtrl>().ok.GetComponent<Button>().onClick.Invoke();
        EngineHost.Frame();
        Assert.True(contact == null && fill == null);

        Directory.CreateDirectory(Application.streamingAssetsPath);
        File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "promo.txt"), "hi");
        var log = Add<LogApplicationPath>();
        log.infoText = Ui("Info", null, typeof(InputField)).GetComponent<InputField>();
        log.ItemPaths.AddRange(new[] { "missing.txt", "promo.txt" });
        log.TryToCacheItem();
        EngineHost.Run(0.2f);
        Assert.Equal("hi", File.ReadAllText(Path.Combine(LogApplicationPath.CachesDir, "promo.txt")));
        Assert.Contains("www.error", log.infoText.text);
        log.OpenCacheFolder();
        Assert.Equal(LogApplicationPath.CachesDir, Application.lastOpenedURL);
        log.Quit();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SdkDemoSceneShowsAdsLogsAnalyticsAndLoadsScenes()
    {
        SDKManager.Instance();
        // The analytics object is kept across scene loads so the demo scene can log to it.
        UnityEngine.Object.DontDestroyOnLoad(Add<GoogleAnalyticsV4>().gameObject);
        SDKDemoScene demo = null;
        EngineHost.AddScene("Cover", () => { });
        EngineHost.AddScene("Game1", () =>
        {
            demo = Add<SDKDemoScene>();
            demo.gameScenName = "Game";
            demo.coverSceneName = "Cover";
            demo.levelIndexInputField = Ui("Index", null, typeof(InputField)).GetComponent<InputField>();
            demo.timeScaleText = Ui("Scale", null, typeof(Text)).GetComponent<Text>();
            demo.dot = (RectTransform)Ui("Dot").transform;
        });
        EngineHost.LoadScene("Game1");
        // Loading the demo scene shows an interstitial before the first frame.
        Assert.Contains(EngineHost.Logs, l => l.Contains("interstitial shown"));
        EngineHost.Frame();
        var events = GoogleAnalyticsV4.getInstance().loggedEvents;
        // Events read "name | scene |  Count: | n"; the count rises with each TestAnalytics call,
        // and a non-numeric level index leaves it at 1.
        Assert.Equal("Change Scene | Game1 |  Count: | 0", events.Last());
        demo.TestAnalytics("Tap");
        Assert.Equal("Tap | Game1 |  Count: | 1", events.Last());
        demo.levelIndexInputField.text = "x";
        demo.LevelIndexChange();
        Assert.Equal(1, SDKDemoScene.count);

        demo.targetPosition = new Vector3(100, 0, 0);
        // With time frozen the scale text reads "0" and the dot stays at the origin; after normal
        // time resumes, one second moves it to x 30 toward the target at 100.
        demo.SetTimeScaleFreeze();
        EngineHost.Run(0.5f);
        Assert.Equal("0", demo.timeScaleText.text);
        Assert.Equal(Vector3.zero, demo.dot.position);
        demo.SetTimeScaleNormal();
        EngineHost.Run(1f);
        Assert.Equal(30f, demo.dot.position.x, 2);
        demo.LoadCoverScene();
        EngineHost.Frame();
        Assert.Equal("Cover", Application.loadedLevelName);
    }
}
