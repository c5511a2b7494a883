/*
 * Drives the Main panel through EnginePlayer the way a player would: Open builds it through
 * WindowManager.InitMainUI and one frame, and the tests then click btnStart, hold the depth
 * buttons, touch and lift to fire, and advance time with Frame and Run. Between steps they read
 * transforms, active flags and DragonBones clips. Dive, DiveForHits and Hit build on each other,
 * so later tests start underwater with the bubbles idle and the initial school moved aside.
 * Timings are measured from EnginePlayer.time taken at a known moment. SceneTest resets the engine
 * before and after each test, so no panel or timer carries over between tests.
 */
using System.Collections.Generic;
using System.Linq;
using DragonBones;
using QFramework;
using Star.Venus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main screen, opened as the game opens it, driven by its buttons, touches and frames.</summary>
public class MainTests : SceneTest
{
    /// <summary>
    /// Runs one frame between InitMainUI and GetPanel, so every test starts from the state after
    /// the first update.
    /// </summary>
    static Main Open()
    {
        WindowManager.Instance.InitMainUI();
        EnginePlayer.Frame();
        return UIKit.GetPanel<Main>();
    }

    /// <summary>Opens Main and dives: back once the bubbles idle and the drain has begun.</summary>
    static Main Dive()
    {
        var m = Open();
        EnginePlayer.Click(m.btnStart.gameObject);
        while (Bubble(m, 5).animation.clip != "daiji") EnginePlayer.Frame();
        return m;
    }

    /// <summary>
    /// i must be 1 to 5: any other name makes Find return null, and GetComponent on that throws.
    /// </summary>
    static UnityArmatureComponent Bubble(Main m, int i) => m.role.Find("o2/o" + i).GetComponent<UnityArmatureComponent>();
    static UnityArmatureComponent Arm(Transform t) => t.GetComponent<UnityArmatureComponent>();
    static string Depth() => EnginePlayer.Find("Main/UI_sea/depthText").GetComponent<Text>().text;
    /// <summary>
    /// Turns the screen coordinates passed to EnginePlayer.Touch into the world position a shot
    /// should reach, using a fixed offset: Touch(1729, 712) maps to (340, 70, 0).
    /// </summary>
    static Vector3 World(float x, float y) => new Vector3(x - 1389, y - 642, 0);
    /// <summary>
    /// Enumerating a Transform yields only its direct children, in sibling order.
    /// </summary>
    static IEnumerable<Transform> Children(Transform t) => t.Cast<Transform>();

    [Fact]
    public void OpensWithSkyAndSeaAlive()
    {
        var m = Open();
        // The schools start stocked with four fish3 in the initial group, six fish2 in group 1 and
        // four fish1 in group 2. These are the same stocks that the depth test's Want gives for
        // depths below 20, 20 to 39 and 40 to 59.
        Assert.Equal(4, m.fishGroupInit.childCount);
        Assert.All(Children(m.fishGroupInit), f => Assert.Equal("fish3(Clone)", f.name));
        Assert.Equal(6, m.fishGroup1.childCount);
        Assert.All(Children(m.fishGroup1), f => Assert.Equal("fish2(Clone)", f.name));
        Assert.Equal(4, m.fishGroup2.childCount);
        Assert.All(Children(m.fishGroup2), f => Assert.Equal("fish1(Clone)", f.name));
        // Each sea layer starts with exactly one active treasure under bao.
        foreach (var a in new[] { m.Aquatic, m.Aquatic2 })
            Assert.Single(Children(a.Find("bao")), b => b.gameObject.activeSelf);
        // Everything that should animate on its own: three clouds, the first child of each shadow,
        // the city walker and the NPC body.
        var movers = new[] { m.cloud1.transform, m.cloud2.transform, m.cloud3.transform, m.shadowInit.GetChild(0), m.shadow1.GetChild(0),
            m.shadow2.GetChild(0), m.UI_city.Find("walker"), m.UI_city.Find("npc/body") };
        // The baseline is read after one frame, so positions set on the first update do not count
        // as movement.
        EnginePlayer.Frame();
        var was = movers.Select(t => t.localPosition).ToList();
        EnginePlayer.Run(12);
        // After 12 seconds of frames, each mover must be somewhere other than its baseline.
        for (int i = 0; i < movers.Length; i++) Assert.NotEqual(was[i], movers[i].localPosition);
        foreach (var p in new[] { m.paopao1, m.paopao2, m.paopao3 }) Assert.Equal("daiji", Arm(p).animation.clip);
    }

    [Fact]
    public void DiveShowsWeaponAndBubblesThatDrainEveryFiveSeconds()
    {
        var m = Open();
        EnginePlayer.Click(m.btnStart.gameObject);
        // The city is hidden within the click itself, before any frame runs.
        Assert.False(m.UI_city.gameObject.activeSelf);
        var path = new List<Vector3>();
        // The role must hit (-200, 250) and (-200, -120) exactly and end on (0, -200) after 130
        // frames, so the descent lands on those points rather than passing near them.
        for (int i = 0; i < 130; i++) { path.Add(m.role.localPosition); EnginePlayer.Frame(); }
        Assert.Contains(new Vector3(-200, 250, 0), path);
        Assert.Contains(new Vector3(-200, -120, 0), path);
        Assert.Equal(new Vector3(0, -200, 0), m.role.localPosition);
        Assert.True(m.weapon.gameObject.activeSelf && m.UI_sea.gameObject.activeSelf && m.role.Find("o2").gameObject.activeSelf);
        while (Bubble(m, 5).animation.clip != "daiji") EnginePlayer.Frame();

        // Every time in want is counted in seconds from this moment and rounded.
        var t0 = EnginePlayer.time;
        // Summarises bubble i as its name, the display index of slot pao_1, its clip and its
        // active flag, for example "o5 1 daiji True". A change in any part produces a new log
        // line.
        string State(int i) { var b = Bubble(m, i); return $"o{i} {b.armature.GetSlot("pao_1").displayIndex} {b.animation.clip} {b.gameObject.activeSelf}"; }
        // Index 0 is a placeholder, so last[i] lines up with bubble i.
        var last = Enumerable.Range(0, 6).Select(i => i == 0 ? "" : State(i)).ToArray();
        Assert.All(last.Skip(1), s => Assert.EndsWith(" 0 daiji True", s));
        var seen = new List<string>();
        var want = new List<string>();
        for (int k = 0; k < 5; k++)
        {
            // Bubble o(5-k) ticks three times, 5 s apart, starting at 5 + 20k, plays "baozha" at
            // 20 + 20k and hides at 21 + 20k. For k = 1, o4 ticks at 25, 30 and 35, bursts at 40
            // and hides at 41. Each bubble therefore takes 20 s, and they run from o5 down to o1.
            for (int s = 1; s <= 3; s++) want.Add($"{5 + 20 * k + 5 * (s - 1)} o{5 - k} {s} daiji True");
            want.Add($"{20 + 20 * k} o{5 - k} 3 baozha True");
            want.Add($"{21 + 20 * k} o{5 - k} 3 baozha False");
        }
        // The last expected event, o1 hiding, falls at 21 + 80 = 101 s; running to 106 s also
        // catches any change after it.
        while (EnginePlayer.time - t0 < 106)
        {
            EnginePlayer.Frame();
            // A line is logged only on a change; the assignment inside the string updates last[i],
            // so a state is never logged twice in a row.
            for (int i = 1; i <= 5; i++)
                if (State(i) != last[i]) seen.Add(System.Math.Round(EnginePlayer.time - t0) + " " + (last[i] = State(i)));
        }
        // The whole sequence must match, so an extra, missing or reordered event fails.
        Assert.Equal(want, seen);
    }

    [Fact]
    public void HoldingDownAndUpChangesDepthScrollsTheSeaAndRestocksIt()
    {
        var m = Dive();
        // The slider is found by its path in the scene, not through a field on Main.
        var slider = EnginePlayer.Find("Main/UI_sea/depthSlider").GetComponent<Slider>();
        Assert.True(m.btnBack.gameObject.activeSelf);
        EnginePlayer.Press(m.btnDown.gameObject);
        // 50 frames of holding down reach 2 m with the slider at 0.0202 and hide btnBack. 650 more
        // frames reach 15 m and scroll both backgrounds to y 3166.
        EnginePlayer.Run(50 / 60f);
        Assert.Equal("2m", Depth());
        Assert.Equal(0.0202f, slider.value, 4);
        Assert.False(m.btnBack.gameObject.activeSelf);
        EnginePlayer.Run(650 / 60f);
        EnginePlayer.Release(m.btnDown.gameObject);
        Assert.Equal("15m", Depth());
        Assert.Equal(3166, m.bg.localPosition.y);
        Assert.Equal(3166, m.bg2.localPosition.y);

        // 750 frames of holding up bring the depth back to 1 m and show btnBack again. The
        // backgrounds stop at 388, whereas Back later puts them at 0.
        EnginePlayer.Press(m.btnUp.gameObject);
        EnginePlayer.Run(750 / 60f);
        EnginePlayer.Release(m.btnUp.gameObject);
        Assert.Equal("1m", Depth());
        Assert.True(m.btnBack.gameObject.activeSelf);
        Assert.Equal(388, m.bg.localPosition.y);
        Assert.Equal(388, m.bg2.localPosition.y);

        // Down to 100: at each wrap of a layer, its fish for the depth and its treasure again.
        string Want(int d) => d < 20 ? "4 fish3(Clone)" : d < 40 ? "6 fish2(Clone)" : d < 60 ? "4 fish1(Clone)" : d < 80 ? "1 fish4(Clone)" : "1 fish5(Clone)";
        // Got formats a group as its child count plus its first child's name, the same format Want
        // uses.
        string Got(Transform g) => g.childCount + " " + g.GetChild(0).name;
        var want = new List<string>();
        var got = new List<string>();
        // Logged captures Console output; the treasure lines in it are counted after the loop.
        var log = Logged(() =>
        {
            EnginePlayer.Press(m.btnDown.gameObject);
            for (int f = 0; f < 5000; f++)
            {
                // Positions are sampled before the frame, so a jump of more than 1000 in one frame
                // marks a layer wrapping rather than scrolling.
                float y1 = m.Aquatic.localPosition.y, y2 = m.Aquatic2.localPosition.y;
                EnginePlayer.Frame();
                foreach (var (layer, y, fish) in new[] { (m.Aquatic, y1, m.fishGroup1), (m.Aquatic2, y2, m.fishGroup2) })
                    if (System.Math.Abs(layer.localPosition.y - y) > 1000)
                    {
                        // The expected stock comes from the depth shown after the wrapping frame,
                        // and the wrapped layer must again hold exactly one active treasure.
                        want.Add(Want(int.Parse(Depth().TrimEnd('m'))));
                        got.Add(Got(fish));
                        Assert.Single(Children(layer.Find("bao")), b => b.gameObject.activeSelf);
                    }
            }
        });
        Assert.Equal(want, got);
        // Five distinct stocks show that every fish kind in Want appears on the way to 100 m.
        Assert.Equal(5, got.Distinct().Count());
        // Split(...).Length - 1 counts the occurrences of the logged treasure line, which must
        // equal the number of wraps.
        Assert.Equal(got.Count, log.Split("3显示宝藏").Length - 1);
        // After 5000 frames of holding down, the depth reads 100 m.
        Assert.Equal("100m", Depth());
    }

    [Fact]
    public void TouchesAimChargeAndFireEachWeaponThatTheBagCycles()
    {
        var m = Open();
        EnginePlayer.Click(m.btnStart.gameObject);
        while (!m.UI_sea.gameObject.activeSelf) EnginePlayer.Frame();
        // On the way down, before any weapon shows, the bag only changes the choice.
        EnginePlayer.Click(m.btnBag.gameObject);
        // Right after the bag click neither weapon shows. Two seconds later the choice appears as
        // weapon2, and weapon stays hidden.
        Assert.False(m.weapon.gameObject.activeSelf || m.weapon2.gameObject.activeSelf);
        EnginePlayer.Run(2);
        Assert.True(m.weapon2.gameObject.activeSelf);
        Assert.False(m.weapon.gameObject.activeSelf);
        // role is the figure inside m.role; its x scale flips with the aim.
        var role = m.role.Find("role");

        // Weapon 2: aimed up and right, charged while held, fired on lift, mirrored.
        EnginePlayer.Touch(1729, 712);
        // A touch up and to the right at (1729, 712) turns weapon2 to 315 degrees and sets the
        // figure's x scale to -100. The charge bar stays hidden until the touch has been held.
        Assert.Equal(315, m.weapon2.transform.localEulerAngles.z, 1);
        Assert.Equal(-100, role.localScale.x);
        Assert.False(m.xuliSlider.gameObject.activeSelf);
        // After half a second of holding, the charge bar shows a value above 0.2.
        EnginePlayer.Run(0.5f);
        Assert.True(m.xuliSlider.gameObject.activeSelf && m.xuliSlider.value > 0.2f);
        EnginePlayer.Lift();
        // The shot spawns under m.role mirrored like the figure, with x scale -1, and the figure
        // plays "sheji".
        var shot = m.role.Find("zidan2(Clone)");
        Assert.Equal(-1, shot.localScale.x);
        Assert.Equal("sheji", Arm(role).animation.clip);
        EnginePlayer.Run(0.3f);
        // After 0.3 s the shot sits exactly on World(1729, 712) and its effect plays "jizhong_1".
        // One second later it is destroyed, which Unity's bool conversion reports as false, and
        // the figure is back on "daiji".
        Assert.Equal(World(1729, 712), shot.position);
        Assert.Equal("jizhong_1", Arm(shot.Find("effect")).animation.clip);
        EnginePlayer.Run(1);
        Assert.False(shot);
        Assert.Equal("daiji", Arm(role).animation.clip);

        // Free again: held down and left, it fires by itself at 3 s.
        EnginePlayer.Touch(1129, 112);
        // Touch (1129, 112) lies down and to the left of the first touch, which gives angle 45 and
        // x scale 100.
        Assert.Equal(45, m.weapon2.transform.localEulerAngles.z, 1);
        Assert.Equal(100, role.localScale.x);
        // There is no shot at 2.9 s and one at 3.1 s, unmirrored, while the touch is still held.
        EnginePlayer.Run(2.9f);
        Assert.Null(m.role.Find("zidan2(Clone)"));
        EnginePlayer.Run(0.2f);
        Assert.Equal(1, m.role.Find("zidan2(Clone)").localScale.x);
        EnginePlayer.Lift();
        // Waits for that shot to be gone before switching weapons.
        EnginePlayer.Run(1.5f);

        EnginePlayer.Click(m.btnBag.gameObject);
        // The second bag click moves from weapon2 to weapon3.
        Assert.True(m.weapon3.gameObject.activeSelf);
        Assert.False(m.weapon2.gameObject.activeSelf);
        // Weapon 3 fires from the touch, from alternating barrels, where the touch goes, until the lift.
        var fire = m.weapon3.transform.Find("effect");
        EnginePlayer.Touch(1729, 112);
        Assert.Equal("kaishi", Arm(fire).animation.clip);
        // Moving the touch redirects the fire: within 0.6 s some shot sits on the new point, and
        // both zidan1 and zidan2 clones are present.
        EnginePlayer.Move(1129, 112);
        EnginePlayer.Run(0.6f);
        var shots = Children(m.role).Where(t => t.name.StartsWith("zidan")).ToList();
        Assert.Contains(shots, s => s.name == "zidan1(Clone)");
        Assert.Contains(shots, s => s.name == "zidan2(Clone)");
        Assert.Contains(shots, s => s.position == World(1129, 112));
        EnginePlayer.Lift();
        Assert.False(fire.gameObject.activeSelf);
        // 1.5 s after the lift, no zidan child remains.
        EnginePlayer.Run(1.5f);
        Assert.DoesNotContain(Children(m.role), t => t.name.StartsWith("zidan"));

        // Weapon 1: sized by the charge; a touch during its "bu" fires nothing.
        EnginePlayer.Click(m.btnBag.gameObject);
        // A third click returns to weapon, so the bag cycles weapon, weapon2, weapon3, weapon.
        Assert.True(m.weapon.gameObject.activeSelf);
        Assert.False(m.weapon3.gameObject.activeSelf);
        EnginePlayer.Touch(1729, 112);
        EnginePlayer.Run(0.5f);
        EnginePlayer.Lift();
        shot = m.role.Find("zidan(Clone)");
        // A 0.5 s charge gives this shot scale 60, while the uncharged tap further down gives 50.
        Assert.Equal(60, shot.localScale.x, 2);
        EnginePlayer.Run(0.3f);
        Assert.Equal("bu", Arm(shot).animation.clip);
        // A touch and lift while the shot plays "bu" leave the single zidan clone as the only one.
        EnginePlayer.Touch(1729, 112);
        EnginePlayer.Lift();
        Assert.Single(Children(m.role), t => t.name == "zidan(Clone)");
        EnginePlayer.Run(1);
        Assert.False(shot);
        // Once the first shot is gone, an immediate tap fires again at scale 50.
        EnginePlayer.Touch(1729, 112);
        EnginePlayer.Lift();
        Assert.Equal(50, m.role.Find("zidan(Clone)").localScale.x, 2);

        // The bag during weapon 3's fire stops it; the lift then fires weapon 1.
        EnginePlayer.Run(1.5f);
        EnginePlayer.Click(m.btnBag.gameObject);
        EnginePlayer.Click(m.btnBag.gameObject);
        EnginePlayer.Touch(1729, 112);
        EnginePlayer.Run(0.5f);
        // Switching while weapon3 fires hides its effect, and 1.5 s later no shot remains although
        // the touch is still down.
        EnginePlayer.Click(m.btnBag.gameObject);
        Assert.False(fire.gameObject.activeSelf);
        EnginePlayer.Run(1.5f);
        Assert.DoesNotContain(Children(m.role), t => t.name.StartsWith("zidan"));
        // The held touch carries over to the new weapon: lifting it fires weapon's zidan clone.
        EnginePlayer.Lift();
        Assert.NotNull(m.role.Find("zidan(Clone)"));
    }

    /// <summary>Dives with the schools out of the shots' way.</summary>
    static Main DiveForHits()
    {
        var m = Dive();
        // SchoolFish still finds its fish in the moved group, so Hit can place the shot on them
        // directly.
        m.fishGroupInit.localPosition += new Vector3(0, 5000);
        return m;
    }

    /// <summary>Fires weapon 1 and puts the one shot on each target for a frame in turn.</summary>
    static void Hit(Main m, params Transform[] targets)
    {
        // Waits 1.1 s so any earlier shot is gone, taps once for an uncharged shot, and lets it
        // fly 0.25 s. That is less than the 0.3 s after which the weapon tests find a shot at the
        // touch point.
        EnginePlayer.Run(1.1f);
        EnginePlayer.Touch(1729, 112);
        EnginePlayer.Lift();
        EnginePlayer.Run(0.25f);
        var bullet = m.role.Find("zidan(Clone)");
        // The bullet sits on each target for exactly one frame, in the order given, and is then
        // sent back to the touch point.
        foreach (var target in targets) { bullet.position = target.position; EnginePlayer.Frame(); }
        bullet.position = World(1729, 112);
    }

    /// <summary>
    /// Picks the first active child under the first school's fish3 node, skipping the child named
    /// Colider.
    /// </summary>
    static Transform SchoolFish(Main m) =>
        Children(m.fishGroupInit.GetChild(0).Find("fish3")).First(f => f.name != "Colider" && f.gameObject.activeSelf);

    [Fact]
    public void BulletsStopFishKillSchoolFishAndBringTreasureToTheBag()
    {
        var m = DiveForHits();

        // A fish2 in group 1; its word is found under the same parent.
        var fish = m.fishGroup1.GetChild(0).Find("fish2");
        Hit(m, fish.Find("Colider"));
        var word = fish.parent.Find("word");
        Assert.True(word.gameObject.activeSelf);
        // The hit shows the word and plays "si" twice.
        Assert.Equal(("si", 2), (Arm(fish).animation.clip, Arm(fish).animation.playTimes));
        var at = fish.localPosition;
        EnginePlayer.Run(0.3f);
        // 0.3 s later the word has risen more than 100 above the fish.
        Assert.True(word.position.y > fish.position.y + 100);
        // While "si" plays, for at most 300 frames, the fish stays put. Once it ends, the fish
        // sits at (2200, 1100).
        for (int i = 0; i < 300 && Arm(fish).animation.playing; i++) { Assert.Equal(at, fish.localPosition); EnginePlayer.Frame(); }
        Assert.Equal(new Vector3(2200, 1100, 0), fish.localPosition);

        var school = m.fishGroupInit.GetChild(0);
        var one = SchoolFish(m);
        // A hit school fish is hidden and replaced under the school by a clone of itself and a
        // clone of the word. After one frame the fish clone is at the hidden fish's place playing
        // "si" twice, and both clones are gone after 2 s.
        Hit(m, one.Find("Colider"));
        var place = one.position;
        Assert.False(one.gameObject.activeSelf);
        var dying = school.Find(one.name + "(Clone)");
        var wordCopy = school.Find("word(Clone)");
        Assert.True(wordCopy.gameObject.activeSelf);
        EnginePlayer.Frame();
        Assert.Equal(place, dying.position);
        Assert.Equal(("si", 2), (Arm(dying).animation.clip, Arm(dying).animation.playTimes));
        EnginePlayer.Run(2);
        Assert.False(dying || wordCopy);

        // Hitting an active chest hides its inner bao and spawns a clone. Within 0.6 s the clone
        // reaches the world origin and shows its effect; a second later the effect is off and the
        // clone has shrunk below scale 1.
        var chest = Children(m.Aquatic.Find("bao")).First(b => b.gameObject.activeSelf);
        Hit(m, chest);
        Assert.False(chest.Find("bao").gameObject.activeSelf);
        var flying = m.Aquatic.Find("bao/" + chest.name + "(Clone)");
        EnginePlayer.Run(0.6f);
        Assert.Equal(Vector3.zero, flying.position);
        Assert.True(flying.Find("effect").gameObject.activeSelf);
        EnginePlayer.Run(1);
        Assert.False(flying.Find("effect").gameObject.activeSelf);
        Assert.True(flying.localScale.x < 1);
        var last = flying.position;
        // Follows the clone for at most 120 frames until it is destroyed; its last position is
        // within 5 of btnBag.
        for (int i = 0; flying && i < 120; i++) { last = flying.position; EnginePlayer.Frame(); }
        Assert.False(flying);
        Assert.True((last - m.btnBag.transform.position).magnitude < 5);
    }

    [Fact]
    public void AStoppedFishSwimsAgainFromItsStartThoughTheShotHitAnotherFish()
    {
        var m = DiveForHits();
        var fish = m.fishGroup1.GetChild(0).Find("fish2");
        // The one shot passes the fish2 and then a school fish on successive frames.
        Hit(m, fish.Find("Colider"), SchoolFish(m).Find("Colider"));
        for (int i = 0; i < 300 && Arm(fish).animation.playing; i++) EnginePlayer.Frame();
        // When "si" ends the fish is at (2200, 1100), and the very next frame it moves, so the
        // second hit does not keep it stopped.
        Assert.Equal(new Vector3(2200, 1100, 0), fish.localPosition);
        EnginePlayer.Frame();
        Assert.NotEqual(new Vector3(2200, 1100, 0), fish.localPosition);
    }

    [Fact]
    public void BackStopsTheDrainReturnsToTheCityAndTheNextDiveIsFull()
    {
        var m = Dive();
        // By 21.5 s o5 has burst and hidden; the drain timetable hides it at 21 s.
        EnginePlayer.Run(21.5f);
        Assert.False(Bubble(m, 5).gameObject.activeSelf);
        // Back hides the sea at once. Half a second later the layers sit at -3177 and -5955, the
        // backgrounds at 0, and the weapon and bubbles are hidden.
        EnginePlayer.Click(m.btnBack.gameObject);
        Assert.False(m.UI_sea.gameObject.activeSelf);
        EnginePlayer.Run(0.5f);
        Assert.Equal(new[] { -3177f, -5955f, 0, 0 }, new[] { m.Aquatic, m.Aquatic2, m.bg, m.bg2 }.Select(t => t.localPosition.y));
        Assert.False(m.weapon.gameObject.activeSelf || m.role.Find("o2").gameObject.activeSelf);
        // 2 s more put the role at (0, 100) with the city shown.
        EnginePlayer.Run(2);
        Assert.Equal(new Vector3(0, 100, 0), m.role.localPosition);
        Assert.True(m.UI_city.gameObject.activeSelf);
        // At 29 s o4 is still at index 0, though the drain would have ticked it at 25 s, so Back
        // stopped the drain.
        EnginePlayer.Run(5);
        Assert.Equal(0, Bubble(m, 4).armature.GetSlot("pao_1").displayIndex);

        // Three seconds into a new dive the depth reads 1 m, the weapon shows, and all five
        // bubbles are active and full, o5 included.
        EnginePlayer.Click(m.btnStart.gameObject);
        EnginePlayer.Run(3);
        Assert.Equal("1m", Depth());
        Assert.True(m.weapon.gameObject.activeSelf);
        Assert.All(Enumerable.Range(1, 5).Select(i => Bubble(m, i)), b => Assert.True(b.gameObject.activeSelf && b.armature.GetSlot("pao_1").displayIndex == 0));
    }

    [Fact]
    public void BackWhileBubblesAppearOrWeaponThreeFiresLeavesNeitherRunning()
    {
        var m = Open();
        EnginePlayer.Click(m.btnStart.gameObject);
        EnginePlayer.Run(2.5f);
        // 2.5 s after the start, o5 is still on "chuxian" when Back is clicked.
        Assert.Equal("chuxian", Bubble(m, 5).animation.clip);
        EnginePlayer.Click(m.btnBack.gameObject);
        EnginePlayer.Run(3);
        // The next dive drains once: two ticks on o5 by 17 s.
        EnginePlayer.Click(m.btnStart.gameObject);
        EnginePlayer.Run(17);
        // The index is checked exactly, so a drain left over from the first dive and adding ticks
        // would fail here.
        Assert.Equal(2, Bubble(m, 5).armature.GetSlot("pao_1").displayIndex);

        // Two bag clicks select weapon3. Back while it fires hides its effect, and within 1.5 s
        // every shot is gone.
        EnginePlayer.Click(m.btnBag.gameObject);
        EnginePlayer.Click(m.btnBag.gameObject);
        EnginePlayer.Touch(1729, 112);
        EnginePlayer.Run(0.5f);
        EnginePlayer.Click(m.btnBack.gameObject);
        EnginePlayer.Run(1.5f);
        Assert.False(m.weapon3.transform.Find("effect").gameObject.activeSelf);
        Assert.DoesNotContain(Children(m.role), t => t.name.StartsWith("zidan"));
    }

    [Fact]
    public void CityButtonsOpenWashAquariumAndSettings()
    {
        var m = Open();
        // Each city button opens its own panel; the panels are checked only for being active.
        EnginePlayer.Click(m.btnWash.gameObject);
        Assert.True(UIKit.GetPanel<UI_Wash>().gameObject.activeSelf);
        EnginePlayer.Click(m.btnHaiyangguan.gameObject);
        Assert.True(UIKit.GetPanel<UI_Guan>().gameObject.activeSelf);
        EnginePlayer.Click(m.btnSetting.gameObject);
        Assert.True(UIKit.GetPanel<UI_Setting>().gameObject.activeSelf);
    }
}
