/*
 * Runs an endless walk-and-idle cycle for a character built from two armatures: role_z walks
 * ("zou") and role_b stands ("daiji"). One is shown at a time. Start records the start x and its
 * mirror as the end, then calls DoMove after a random delay. Each cycle picks a skin variant and
 * walks to a random x within ±500 over 5 s. It idles for 4 s plus NextFloat(10), walks to the end
 * over 4 s, snaps back to the start and repeats.
 */
using DG.Tweening;
using DragonBones;
using QFramework;
using UnityEngine;

public class RoleController : MonoBehaviour
{
    private GameObject role_b;
    private GameObject role_z;
    private UnityArmatureComponent dragonB;
    private UnityArmatureComponent dragonZ;
    private float start;
    private float end;
    // Start is called before the first frame update
    void Start()
    {
        start = this.transform.localPosition.x;
        end = start * -1;
        role_b = this.transform.Find("role_b").gameObject;
        role_z = this.transform.Find("role_z").gameObject;
        dragonB = role_b.GetComponent<UnityArmatureComponent>();
        dragonZ = role_z.GetComponent<UnityArmatureComponent>();
        // Invoke finds DoMove by its name string, so renaming the method breaks the first call.
        Invoke("DoMove", QFramework.Singleton<RandomManager>.Instance.NextFloat(10));
    }

    private void DoMove()
    {
        // Variant 0 or 1 is applied to matching slots on both armatures.
        var rand = Singleton<RandomManager>.Instance.NextInt(2);
        role_b.SetActive(true);
        role_z.SetActive(false);
        dragonB.armature.GetSlot("b_tou_1").displayIndex = rand;
        dragonB.armature.GetSlot("b_shen_1").displayIndex = rand;
        dragonB.armature.GetSlot("b_tui1_s1").displayIndex = rand;
        dragonB.armature.GetSlot("b_tui1_s2").displayIndex = rand;
        dragonB.armature.GetSlot("b_tui1_x1").displayIndex = rand;
        dragonB.armature.GetSlot("b_tui1_x2").displayIndex = rand;
        // Variant 0 shows the trouser slots with display 0; variant 1 sets -1, which shows no
        // display in that slot.
        dragonB.armature.GetSlot("b_ku_1").displayIndex = rand == 0 ? rand : -1;
        dragonB.armature.GetSlot("b_kuzi_1").displayIndex = rand == 0 ? rand : -1;
        dragonZ.armature.GetSlot("tou_1").displayIndex = rand;
        dragonZ.armature.GetSlot("shen_1").displayIndex = rand;
        dragonZ.armature.GetSlot("tui_1_s1").displayIndex = rand;
        dragonZ.armature.GetSlot("tui_1_s2").displayIndex = rand;
        dragonZ.armature.GetSlot("tui_1_x1").displayIndex = rand;
        dragonZ.armature.GetSlot("tui_1_x2").displayIndex = rand;
        dragonZ.armature.GetSlot("ku_1_1").displayIndex = rand == 0 ? rand : -1;
        dragonZ.armature.GetSlot("ku_1_2").displayIndex = rand == 0 ? rand : -1;
        
        // After the skins are set, the walking armature is the one shown.
        role_b.SetActive(false);
        role_z.SetActive(true);

        this.transform.DOLocalMoveX(start, 0);
        dragonZ.animation.Play("zou");
        this.transform.DOLocalMoveX(Singleton<RandomManager>.Instance.NextFloat(1000) - 500, 5).SetEase(Ease.Linear).OnComplete(() =>
        {
            role_z.SetActive(false);
            role_b.SetActive(true);
            dragonB.animation.Play("daiji");
            // Scales toward 1; the random duration of this tween sets how long the idle pose
            // lasts.
            this.transform.DOScale(1,4 + Singleton<RandomManager>.Instance.NextFloat(10)).OnComplete(()=> {
                role_b.SetActive(false);
                role_z.SetActive(true);
                dragonZ.animation.Play("zou");
                this.transform.DOLocalMoveX(end, 4).SetEase(Ease.Linear).OnComplete(() =>
                {
                    // Snaps back to the start before the next cycle so each walk begins from the
                    // same place.
                    this.transform.DOLocalMoveX(start, 0);
                    DoMove();
                });
            });
            
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
