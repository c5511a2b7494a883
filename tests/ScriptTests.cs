/*
 * Tests the scene scripts in isolation by building GameObject trees by hand with the child names
 * and components each script looks up. Private fields are set by reflection through Set, and
 * frames are stepped with EnginePlayer. Until runs frames until a condition holds and returns the
 * seconds taken at 60 frames each, so most timings are checked to within a second. Slot reads a
 * DragonBones slot's display index, which is how the tests see the look a fish or figure has
 * chosen. Each test takes its script through its cycle at least twice to show the cycle repeats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DragonBones;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The scene scripts (fish, shadows, walkers, figures, buttons, words) running frames on hierarchies built as their prefabs hold them.
/// </summary>
public class ScriptTests : SceneTest
{
    /// <summary>
    /// Looks the field up by exact name, public or not; a wrong name makes GetField return null and
    /// SetValue throw.
    /// </summary>
    static void Set(object o, string field, object v) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, v);

    /// <summary>
    /// The parent is attached only when one is given; Unity's bool conversion treats null as false.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent) go.transform.parent = parent;
        return go;
    }

    /// <summary>Runs frames until the condition holds; the seconds it took.</summary>
    static float Until(Func<bool> done, float max = 40)
    {
        // Counts frames rather than reading EnginePlayer.time, assuming 60 frames per second: 300
        // frames return 5. A condition already true returns 0 without a frame, and the default max
        // fails after 2400 frames.
        int n = 0;
        for (; !done(); n++)
        {
            Assert.True(n < max * 60, "timed out");
            EnginePlayer.Frame();
        }
        return n / 60f;
    }

    /// <summary>
    /// displayIndex selects the image a slot shows; -1 means the slot shows nothing.
    /// </summary>
    static int Slot(UnityArmatureComponent a, string name) => a.armature.GetSlot(name).displayIndex;

    [Fact]
    public void Fish_swims_both_ways_in_a_loop_stops_with_its_word_and_restarts()
    {
        // The word is a sibling of the fish under one holder.
        var holder = Make("fish1").transform;
        var word = Make("word", holder);
        word.SetActive(false);
        var fish = Make("fish1", holder);
        var arm = fish.AddComponent<UnityArmatureComponent>();
        var fc = fish.AddComponent<FishController>();
        // The type 1 fish is started by hand with Init. The type 4 fish has autoInit set and
        // starts from where it was placed, (400, 20).
        Set(fc, "type", 1);
        var big = Make("fish4");
        big.transform.localPosition = new Vector3(400, 20);
        var bigArm = big.AddComponent<UnityArmatureComponent>();
        Set(big.AddComponent<FishController>(), "type", 4);
        Set(big.GetComponent<FishController>(), "autoInit", true);

        fc.Init(-300, 50);
        EnginePlayer.Run(2 / 60f);
        // Two frames in, the small fish faces 180 on y and the big one 0.
        Assert.Equal(180, fish.transform.eulerAngles.y, 2);
        Assert.Equal(0, big.transform.eulerAngles.y, 2);
        float minX = 0, maxX = 0, minY = 50, maxY = 50, bigMin = 0, bigMax = 0;
        int wraps = 0, bigWraps = 0;
        var looks = new HashSet<int>();
        // For 27 s, checks every frame that all of the small fish's look slots share one index
        // below 4, its animation speed stays within 0.6 to 1.4, and the big fish's slots share an
        // index below 2.
        for (int i = 0; i < 27 * 60; i++)
        {
            var (x, bx) = (fish.transform.localPosition.x, big.transform.localPosition.x);
            int look = Slot(arm, "1_1");
            Assert.True(new[] { "1_2", "1_3", "1_22" }.All(s => Slot(arm, s) == look) && look < 4);
            Assert.InRange(arm.animation.timeScale, 0.6f, 1.4f);
            looks.Add(look);
            int bl = Slot(bigArm, "f1_1");
            Assert.True(new[] { "fa3_1", "f2_1", "f3_1", "fa2_1", "f4_1", "fa1_1" }.All(s => Slot(bigArm, s) == bl) && bl < 2);
            EnginePlayer.Frame();
            var p = fish.transform.localPosition;
            // A drop of more than 500 in x within one frame counts as the small fish wrapping; a
            // rise of more than 700 counts for the big fish, whose y must stay 20.
            if (p.x < x - 500) wraps++;
            if (big.transform.localPosition.x > bx + 700) bigWraps++;
            (minX, maxX, minY, maxY) = (Math.Min(minX, p.x), Math.Max(maxX, p.x), Math.Min(minY, p.y), Math.Max(maxY, p.y));
            (bigMin, bigMax) = (Math.Min(bigMin, big.transform.localPosition.x), Math.Max(bigMax, big.transform.localPosition.x));
            Assert.Equal(20, big.transform.localPosition.y);
        }
        // The small fish wraps at least twice and the big one at least once, and more than one
        // look is seen across the passes.
        Assert.True(wraps >= 2 && bigWraps >= 1 && looks.Count > 1, $"{wraps} {bigWraps} {looks.Count}");
        // A pass's first frame already moves on from its start.
        Assert.Equal((-300, 300, -400, 400), (Math.Floor(minX), maxX, bigMin, Math.Ceiling(bigMax)));
        // y wanders around the start of 50: its low must fall in -150 to -50 and its high in 151
        // to 250.
        Assert.InRange(minY, -150, -50);
        Assert.InRange(maxY, 151, 250);

        var at = fish.transform.localPosition;
        // Stop freezes the fish where it is. Within 60 frames the word shows, rises to 200 above
        // the fish, then hides again at the world origin.
        fc.Stop();
        float top = 0;
        bool shown = false;
        for (int i = 0; i < 60; i++)
        {
            EnginePlayer.Frame();
            shown |= word.activeSelf;
            top = Math.Max(top, word.transform.localPosition.y);
        }
        Assert.Equal(at, fish.transform.localPosition);
        Assert.True(shown);
        Assert.Equal(at.y + 200, top, 2);
        Assert.False(word.activeSelf);
        Assert.Equal(Vector3.zero, word.transform.position);

        // ReStart puts the fish back on its Init point within one frame, and a second later it has
        // moved on.
        fc.ReStart();
        EnginePlayer.Frame();
        Assert.Equal(new Vector3(-300, 50), fish.transform.localPosition);
        EnginePlayer.Run(1);
        Assert.True(fish.transform.localPosition.x > -290);
    }

    [Fact]
    public void Shadow_drifts_to_the_far_side_again_and_again_bobbing_and_hiding_some_of_its_school()
    {
        var shadow = Make("shadow");
        shadow.transform.localPosition = new Vector3(-500, 100);
        // Ten children, fish1 to fish10, for the shadow to hide some of.
        var school = Enumerable.Range(1, 10).Select(i => Make("fish" + i, shadow.transform)).ToList();
        Set(shadow.AddComponent<ShadowController>(), "type", 3);
        int passes = 0;
        float minX = 0, minY = 100, maxY = 100;
        for (int i = 0; i < 150 * 60; i++)
        {
            EnginePlayer.Frame();
            var p = shadow.transform.localPosition;
            (minX, minY, maxY) = (Math.Min(minX, p.x), Math.Min(minY, p.y), Math.Max(maxY, p.y));
            // x equal to exactly 2000 marks the far side; on each such frame, one to four of the
            // school are hidden.
            if (p.x == 2000)
            {
                passes++;
                Assert.InRange(school.Count(f => !f.activeSelf), 1, 4);
            }
        }
        // Over 150 s the shadow reaches the far side at least twice, never goes left of -500, and
        // bobs from y 100 up to between 200 and 300.
        Assert.True(passes >= 2);
        Assert.Equal(-500, minX, 1f);
        Assert.Equal(100, minY, 2);
        Assert.InRange(maxY, 200, 300);
    }

    [Fact]
    public void Role_walks_in_idles_walks_out_to_the_mirror_and_loops_with_both_looks()
    {
        RandomManager.Instance.Dispose();
        var role = Make("walker");
        role.transform.localPosition = new Vector3(600, -200);
        // z walks with "zou" and b idles with "daiji"; the controller shows one or the other.
        var b = Make("role_b", role.transform).AddComponent<UnityArmatureComponent>();
        var z = Make("role_z", role.transform).AddComponent<UnityArmatureComponent>();
        role.AddComponent<RoleController>();
        float X() => role.transform.localPosition.x;
        var looks = new HashSet<int>();
        for (int round = 0; round < 3; round++)
        {
            // Each round starts when z is walking with b hidden, near x 600.
            Until(() => z.animation.clip == "zou" && !b.gameObject.activeSelf && Math.Abs(X() - 600) < 5);
            // The look is b's head slot index; every body slot of both armatures matches it, and
            // the ku slots show only for look 0.
            int look = Slot(b, "b_tou_1");
            looks.Add(look);
            foreach (var s in new[] { "b_shen_1", "b_tui1_s1", "b_tui1_s2", "b_tui1_x1", "b_tui1_x2" })
                Assert.Equal(look, Slot(b, s));
            foreach (var s in new[] { "tou_1", "shen_1", "tui_1_s1", "tui_1_s2", "tui_1_x1", "tui_1_x2" })
                Assert.Equal(look, Slot(z, s));
            Assert.Equal(look == 0 ? 0 : -1, Slot(b, "b_ku_1"));
            Assert.Equal(look == 0 ? 0 : -1, Slot(b, "b_kuzi_1"));
            Assert.Equal(look == 0 ? 0 : -1, Slot(z, "ku_1_1"));
            Assert.Equal(look == 0 ? 0 : -1, Slot(z, "ku_1_2"));

            // About 5 s later b appears and z hides somewhere between -500 and 500. After 4 to 14
            // s z walks on from the same x and reaches -600 in about 4 s.
            Assert.Equal(5, Until(() => b.gameObject.activeSelf), 1);
            float mid = X();
            Assert.InRange(mid, -500, 500);
            Assert.Equal(("daiji", false), (b.animation.clip, z.gameObject.activeSelf));
            Assert.InRange(Until(() => z.gameObject.activeSelf), 4, 14);
            Assert.Equal((mid, "zou"), (X(), z.animation.clip));
            Assert.Equal(4, Until(() => X() < -599.99f), 1);
        }
        // Three rounds show both looks.
        Assert.Equal(2, looks.Count);
    }

    [Fact]
    public void Figure_idles_and_walks_or_jumps_seat_to_seat_and_the_hit_scene_repeats()
    {
        // Three seats the figure visits in turn, and two idle clips it may use there.
        var seats = new[] { new Vector3(100, 0), new Vector3(-300, 0), new Vector3(200, 50) };
        var idles = new[] { "daiji", "daiji2" };
        // Puts an AnimationState on a root and its armature on the obj child placed at the first
        // seat, setting the state's fields by name.
        UnityArmatureComponent Figure(Vector3[] at, GameObject hit = null, bool jump = false, bool reverse = false)
        {
            var go = Make("figure");
            var obj = Make("obj", go.transform);
            obj.transform.localPosition = at[0];
            var f = go.AddComponent<AnimationState>();
            foreach (var (k, v) in new (string, object)[] { ("obj", obj), ("hit", hit), ("seats", at), ("daiji", idles), ("jump", jump), ("reverse", reverse) })
                Set(f, k, v);
            return obj.AddComponent<UnityArmatureComponent>();
        }
        var walker = Figure(seats);
        var jumper = Figure(seats, jump: true, reverse: true);
        var logs = new[] { new List<string>(), new List<string>() };
        while (logs[1].Count < 7 || logs[0].Count < 7)
        {
            Assert.True(EnginePlayer.time < 60);
            EnginePlayer.Frame();
            foreach (var (a, log) in new[] { (walker, logs[0]), (jumper, logs[1]) })
            {
                var clip = a.animation.clip;
                // Walking is logged as "zou" plus the y rotation; anything else is logged as idle
                // or the clip name, followed by the position. A new entry is added only on a
                // change.
                var s = clip == "zou" ? "zou" + a.transform.localEulerAngles.y : (idles.Contains(clip) ? "idle" : clip) + a.transform.localPosition;
                if (log.LastOrDefault() != s) log.Add(s);
            }
        }
        // The walker idles at each seat in turn, faces 180 going left and 0 going right, and comes
        // back to the first seat.
        Assert.Equal(new[] { "idle(100, 0, 0)", "zou180", "idle(-300, 0, 0)", "zou0", "idle(200, 50, 0)", "zou180", "idle(100, 0, 0)" }, logs[0]);
        // Only the jumper's walking entries are checked: they face the other way, 0, 180, 0.
        Assert.Equal(new[] { "zou0", "zou180", "zou0" }, logs[1].Take(7).Where((s, i) => i % 2 == 1));

        // The hit scene's points: the figure's start, its stop, where hit waits, and where hit
        // goes to attack.
        var scene = new[] { new Vector3(-800, 0), new Vector3(-200, 0), new Vector3(800, 0), new Vector3(100, 0) };
        var hit = Make("hit").AddComponent<UnityArmatureComponent>();
        hit.transform.localPosition = scene[2];
        var obj = Figure(scene, hit.gameObject);
        for (int round = 0; round < 2; round++)
        {
            // In each round the figure idles at scene[1] after about 3 s while hit walks. About 5
            // s later hit attacks once at scene[3] facing 180, 0.8 s after that the figure plays
            // "si", and 5 s on it walks again with both back at scene[2].
            Assert.Equal(3, Until(() => obj.animation.clip == "daiji"), 1);
            Assert.Equal((scene[1], "zou"), (obj.transform.localPosition, hit.animation.clip));
            Assert.Equal(5, Until(() => hit.animation.clip == "gongji"), 1);
            Assert.Equal((scene[3], 180f, 1), (hit.transform.localPosition, hit.transform.localEulerAngles.y, hit.animation.playTimes));
            Assert.Equal(0.8f, Until(() => obj.animation.clip == "si"), 1);
            Assert.Equal(5, Until(() => obj.animation.clip == "zou"), 1);
            Assert.Equal((scene[2], scene[2], 0f), (obj.transform.localPosition, hit.transform.localPosition, hit.transform.localEulerAngles.y));
            EnginePlayer.Frame();
            // One frame later the figure is near scene[0] and moving, so the scene starts over.
            Assert.InRange(obj.transform.localPosition.x, -800, -790);
        }
    }

    [Fact]
    public void Button_shrinks_keeping_signs_springs_back_and_holds_off_a_second_click()
    {
        var btn = Make("btn");
        // The button is mirrored on x at scale 1.2; shrinking must keep the minus sign.
        btn.transform.localScale = new Vector3(-1.2f, 1.2f, 1);
        var trigger = btn.AddComponent<EventTrigger>();
        Set(btn.AddComponent<ButtonHelper>(), "interval", 0.5f);

        EnginePlayer.Press(btn);
        EnginePlayer.Run(0.1f);
        // After 0.1 s pressed, every axis is at 0.85 in size, with x still negative.
        Assert.Equal(new Vector3(-0.85f, 0.85f, 0.85f), btn.transform.localScale);
        EnginePlayer.Release(btn);
        float top = 0;
        // After release the scale overshoots above 1.05 and settles at 1 within 30 frames, not
        // back at 1.2, with x still negative.
        for (int i = 0; i < 30; i++, EnginePlayer.Frame()) top = Math.Max(top, btn.transform.localScale.y);
        Assert.True(top > 1.05f);
        Assert.Equal(new Vector3(-1, 1, 1), btn.transform.localScale);

        // A click disables the EventTrigger for the 0.5 s interval. The second click at 0.3 s does
        // not restart the wait: the trigger is back on between 0.4 and 0.5 s.
        EnginePlayer.Click(btn);
        Assert.False(trigger.enabled);
        EnginePlayer.Run(0.3f);
        EnginePlayer.Click(btn);
        EnginePlayer.Run(0.1f);
        Assert.False(trigger.enabled);
        EnginePlayer.Run(0.1f);
        Assert.True(trigger.enabled);
    }

    [Fact]
    public void BtnTools_looks_up_its_buttons_by_name_on_start()
    {
        var tools = Make("tools").AddComponent<BtnTools>();
        GameObject a = Make("btnA"), b = Make("btnB"), c = Make("btnC");
        Set(tools, "up", new[] { a, b });
        Set(tools, "down", new[] { c });
        // One frame runs the script's start, after which tmpUP and tmpDown hold the up and down
        // objects keyed by their names.
        EnginePlayer.Frame();
        Assert.Equal(new[] { "btnA", "btnB" }, tools.tmpUP.Keys.OrderBy(k => k));
        Assert.Same(a, tools.tmpUP["btnA"]);
        Assert.Same(b, tools.tmpUP["btnB"]);
        Assert.Same(c, tools.tmpDown.Single().Value);
    }

    [Fact]
    public void ReadWord_shows_its_word_on_enable_breaking_lines_when_asked()
    {
        (Text, TextMeshProUGUI) Word(int id, bool breakLine)
        {
            var go = Make("word");
            // The object stays inactive while WordID and BreakLine are set, so enabling it
            // afterwards reads them.
            go.SetActive(false);
            var text = go.AddComponent<Text>();
            var tmp = go.AddComponent<TextMeshProUGUI>();
            text.text = tmp.text = "keep";
            var r = go.AddComponent<ReadWord>();
            (r.WordID, r.BreakLine) = (id, breakLine);
            go.SetActive(true);
            return (text, tmp);
        }
        // Word 101 shows two lines when BreakLine is set and keeps the "&n" marker when it is not;
        // id -1 leaves the existing text unchanged.
        var (t, tmp) = Word(101, true);
        Assert.Equal(("第一行\n第二行", "第一行\n第二行"), (t.text, tmp.text));
        Assert.Equal("第一行&n第二行", Word(101, false).Item1.text);
        Assert.Equal("keep", Word(-1, true).Item1.text);
    }
}
