/*
 * Moves a DragonBones character around with DOTween and plays its armature animations. If a hit
 * object is assigned, Start runs a loop: obj walks from seats[0] to seats[1] and idles, hit walks
 * to seats[3] and attacks, then obj plays "si" while both walk to seats[2], and the loop starts
 * again in SetHit. Otherwise obj plays an idle, waits a random delay and walks or hops to the next
 * entry of seats, wrapping to the start of the array. On every leg the facing comes from comparing
 * the start and target x, and reverse inverts that choice.
 */
using DG.Tweening;
using QFramework;
using UnityEngine;
public class AnimationState : MonoBehaviour
{
    [SerializeField]
    private GameObject obj;
    [SerializeField]
    private GameObject hit;

    [SerializeField]
    private Vector3[] seats;
    [SerializeField]
    private string[] daiji;
    [SerializeField]
    private bool reverse;
    [SerializeField]
    private bool jump;
    private int index;
    private void Start()
    {
        if (hit)
        {
            SetHit();
        }
        else
        {
            OnWalkEnd();
        }
    }
    private void Update()
    {

    }
    private void SetHit()
    {

        // A zero-length tween snaps obj to seats[0], so every pass of the hit loop starts from the
        // same point.
        obj.transform.DOLocalMove(seats[0], 0);
        float fromX = seats[0].x;
        // A leftward target sets flip, and a 180 degree Y rotation mirrors the sprite; for example
        // x 2 to x -1 gives flip true.
        bool flip = seats[1].x < fromX;
        if (reverse)
        {
            flip = !flip;
        }
        obj.transform.DOLocalRotate(new Vector3(0, flip ? 180 : 0), 0);
        obj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("zou", -1);
        obj.transform.DOLocalMove(seats[1], 3f).OnComplete(WaitHit);
    }
    private void WaitHit()
    {
        obj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play(daiji[0], -1);
        // The hit loop reads seats[0] to seats[3], so it needs at least four seats and a non-empty
        // daiji.
        float fromX = seats[2].x;
        bool flip = seats[3].x < fromX;
        if (reverse)
        {
            flip = !flip;
        }
        hit.transform.DOLocalRotate(new Vector3(0, flip ? 180 : 0), 0);
        hit.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("zou", -1);
        hit.transform.DOLocalMove(seats[3], 5f).OnComplete(Hit);
    }
    private void Hit()
    {
        hit.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("gongji", 1);
        // Invoke finds HitEnd by its name string, 0.8 seconds after the single "gongji" play
        // starts.
        Invoke("HitEnd", 0.8f);
    }
    private void HitEnd()
    {
        obj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("si", -1);
        // Only obj's tween has a callback, so its arrival decides when SetHit restarts the loop;
        // hit's tween has the same 5 seconds.
        obj.transform.DOLocalMove(seats[2], 5f).OnComplete(SetHit);
        float fromX = seats[3].x;
        bool flip = seats[2].x < fromX;
        if (reverse)
        {
            flip = !flip;
        }
        hit.transform.DOLocalRotate(new Vector3(0, flip ? 180 : 0), 0);
        hit.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("zou", -1);
        hit.transform.DOLocalMove(seats[2], 5f);
    }
    public void SetZou()
    {
        float fromX = seats[index].x;
        // fromX is read before the increment; with three seats, index 2 becomes 3 and wraps to 0.
        index = (++index >= seats.Length) ? 0 : index;
        bool flip = seats[index].x < fromX;
        if (reverse)
        {
            flip = !flip;
        }
        obj.transform.DOLocalRotate(new Vector3(0, flip ? 180 : 0), 0);
        obj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("zou", -1);
        // Walk time is 1.5 seconds plus a random float from RandomManager.
        obj.transform.DOLocalMove(seats[index], 1.5f + RandomManager.Instance.NextFloat(2)).OnComplete(OnWalkEnd);
    }
    public void SetJump()
    {
        float fromX = seats[index].x;
        index = (++index >= seats.Length) ? 0 : index;
        bool flip = seats[index].x < fromX;
        if (reverse)
        {
            flip = !flip;
        }
        obj.transform.DOLocalRotate(new Vector3(0, flip ? 180 : 0), 0);
        // The hop plays "zou" once and moves in a fixed 0.66 seconds.
        obj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("zou", 1);
        obj.transform.DOLocalMove(seats[index], 0.66f).OnComplete(OnWalkEnd);
    }
    private void OnWalkEnd()
    {
        SetDaiji();
        // The delay is three seconds plus a random int from RandomManager.
        int waitTime = RandomManager.Instance.NextInt(5) + 3;
        if (jump)
        {
            Invoke("SetJump", waitTime);
        }
        else
        {
            Invoke("SetZou", waitTime);
        }
    }
    public void SetDaiji()
    {
        var armature = obj.GetComponent<DragonBones.UnityArmatureComponent>();
        // This local index shadows the seat index field, so picking an idle leaves the seat
        // position alone.
        int index = RandomManager.Instance.NextInt(daiji.Length);
        armature.animation.Play(daiji[index]);
    }
}
