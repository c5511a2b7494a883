/*
 * Swims one fish back and forth. Init stores the start point, moves there and flips the fish if it
 * starts at negative x. It then starts an endless horizontal loop from x to -x, a vertical bob for
 * types below 4 and a random scale. Each lap of DoShadow picks new random skins and animation
 * speeds for the fish type. Stop pauses the current tweens and shows a rising "word" popup.
 * ReStart runs Init again from the stored start point. GetArchitecture returns the
 * GameArchitecture interface to QFramework.
 */
using DG.Tweening;
using DragonBones;
using QFramework;
using Star.Venus;
using UnityEngine;

public class FishController : MonoBehaviour,IController
{
    //鱼的类型
    [SerializeField]
    private int type;
    //是否每次初始化自动生成
    [SerializeField]
    private bool autoInit;
    /// <summary>
    /// Start point from the last Init; ReStart reuses it, and DoShadowY bobs around y.
    /// </summary>
    private float x;
    private float y;
    /// <summary>
    /// Latest horizontal (nowT) and vertical (nowTy) tweens, replaced on each step of their loops
    /// so Stop can pause them.
    /// </summary>
    private Tweener nowT;
    private Tweener nowTy;
    // Start is called before the first frame update
    void Start()
    {
        if(autoInit)
            Init(this.transform.localPosition.x, this.transform.localPosition.y);
    }

    public void Stop()
    {
        // Pauses rather than kills, so only the tweens current at that moment are held.
        if (nowT != null && nowT.IsPlaying())
        {
            nowT.Pause();
        }
        if (nowTy != null && nowTy.IsPlaying())
        {
            nowTy.Pause();
        }
        // "word" is a sibling under the fish's parent. It appears at the fish, rises 200 in 0.5 s,
        // then returns to the world origin and hides.
        var word = transform.parent.Find("word").gameObject;
        word.SetActive(true);
        word.transform.DOMove(this.transform.position, 0).OnComplete(() =>
        {
            word.transform.DOLocalMoveY(word.transform.localPosition.y + 200, 0.5f).OnComplete(() =>
            {
                word.transform.DOMove(Vector2.zero, 0);
                word.SetActive(false);
            });
        });
    }

    public void ReStart()
    {
        Init(x, y);
    }
    public void Init(float x, float y)
    {
        this.x = x;
        this.y = y;
        // Zero-duration move; the swim setup runs in its completion callback.
        this.transform.DOLocalMove(new Vector3(x, y), 0).OnComplete(() =>
        {
            if (x < 0)
            {
                // Turns the fish 180 degrees about y when it starts on the left.
                this.transform.DORotate(new Vector3(0, 180, 0), 0);
            }
            //横移动画
            DoShadow(x,x*-1, type * 3 + Singleton<RandomManager>.Instance.NextFloat(5) + 5);
            //上下浮动画
            if (type < 4)
                DoShadowY(Singleton<RandomManager>.Instance.NextInt(100) - 200);
        });

        //大鱼放大动画
        if(type == 3)
            this.transform.DOScale((Singleton<RandomManager>.Instance.NextFloat(60) + 70) / 100,0);
        else
            this.transform.DOScale(Singleton<RandomManager>.Instance.NextFloat(60) + 70, 0);
    }

    /// <summary>
    /// Moves to y + count, then y - count, then calls itself; each leg has its own duration of
    /// NextFloat(2) + 2.
    /// </summary>
    private void DoShadowY(int count)
    {
        nowTy = this.transform.DOLocalMoveY(y+count, Singleton<RandomManager>.Instance.NextFloat(2) + 2).OnComplete(() =>
        {
            nowTy = transform.DOLocalMoveY(y - count, Singleton<RandomManager>.Instance.NextFloat(2) + 2).OnComplete(() =>
            {
                DoShadowY(count);
            });
        });
    }

    private void DoShadow(float start, float end, float duration)
    {
        // Types 1, 2 and the type 3 children pick one skin index for several slots and a timeScale
        // of NextFloat(0.8) + 0.6.
        if (type == 1)
        {
            var DragonB = this.GetComponent<UnityArmatureComponent>();
            var idx = Singleton<RandomManager>.Instance.NextInt(4);
            DragonB.armature.GetSlot("1_3").displayIndex = idx;
            DragonB.armature.GetSlot("1_2").displayIndex = idx;
            DragonB.armature.GetSlot("1_1").displayIndex = idx;
            DragonB.armature.GetSlot("1_22").displayIndex = idx;
            DragonB.animation.timeScale = Singleton<RandomManager>.Instance.NextFloat(0.8f) + 0.6f;
        }
        else if (type == 2)
        {
            var DragonB = this.GetComponent<UnityArmatureComponent>();
            var idx = Singleton<RandomManager>.Instance.NextInt(3);
            DragonB.armature.GetSlot("1_3").displayIndex = idx;
            DragonB.armature.GetSlot("1_2").displayIndex = idx;
            DragonB.armature.GetSlot("1_1").displayIndex = idx;
            DragonB.armature.GetSlot("1_5").displayIndex = idx;
            DragonB.armature.GetSlot("1_4").displayIndex = idx;
            DragonB.animation.timeScale = Singleton<RandomManager>.Instance.NextFloat(0.8f) + 0.6f;
        }
        else if (type == 3)
        {
            //先都设为显示
            for (int i = 1; i < 11; i++)
            {
                var fish = this.transform.Find("fish" + i).gameObject;
                fish.SetActive(true);
                var DragonB = fish.GetComponent<UnityArmatureComponent>();
                var idx = Singleton<RandomManager>.Instance.NextInt(3);
                DragonB.armature.GetSlot("1_3").displayIndex = idx;
                DragonB.armature.GetSlot("1_2").displayIndex = idx;
                DragonB.armature.GetSlot("1_1").displayIndex = idx;
                DragonB.armature.GetSlot("1_4").displayIndex = idx;
                DragonB.animation.timeScale = Singleton<RandomManager>.Instance.NextFloat(0.8f) + 0.6f;
            }
            // Then hides NextInt(8) + 2 random children. Picks can repeat, so fewer children may
            // end up hidden.
            var rand = Singleton<RandomManager>.Instance.NextInt(8) + 2;
            for (int i = 0; i < rand; i++)
            {
                var idx = Singleton<RandomManager>.Instance.NextInt(10) + 1;
                var fish = this.transform.Find("fish" + idx).gameObject;
                fish.SetActive(false);
            }
        }
        else if (type == 4)
        {
            var DragonB = this.GetComponent<UnityArmatureComponent>();
            // One even/odd pick chooses the body-part skin for type 4; the slots after that each
            // get their own NextInt(2).
            var idx = Singleton<RandomManager>.Instance.NextInt(1000000) % 2;
            DragonB.armature.GetSlot("f1_1").displayIndex = idx;
            DragonB.armature.GetSlot("fa3_1").displayIndex = idx;
            DragonB.armature.GetSlot("f2_1").displayIndex = idx;
            DragonB.armature.GetSlot("f3_1").displayIndex = idx;
            DragonB.armature.GetSlot("fa2_1").displayIndex = idx;
            DragonB.armature.GetSlot("f4_1").displayIndex = idx;
            DragonB.armature.GetSlot("fa1_1").displayIndex = idx;
            DragonB.armature.GetSlot("bi_1").displayIndex = Singleton<RandomManager>.Instance.NextInt(2);
            DragonB.armature.GetSlot("toushi_1").displayIndex = Singleton<RandomManager>.Instance.NextInt(2);
            DragonB.armature.GetSlot("bi_1").displayIndex = Singleton<RandomManager>.Instance.NextInt(2);
            DragonB.armature.GetSlot("du_1").displayIndex = Singleton<RandomManager>.Instance.NextInt(2);
            DragonB.armature.GetSlot("tui_2").displayIndex = Singleton<RandomManager>.Instance.NextInt(2);
            DragonB.armature.GetSlot("zhao_1").displayIndex = Singleton<RandomManager>.Instance.NextInt(2);
        }
        // Snaps to start, then moves linearly to end; the completion callback starts the next lap,
        // which picks new skins.
        transform.DOLocalMoveX(start, 0);
        nowT = transform.DOLocalMoveX(end, duration).SetEase(Ease.Linear).OnComplete(() =>
        {
            DoShadow(start, end, duration);
        });
    }

    void Update()
    {
        
    }

    public IArchitecture GetArchitecture()
    {
        return Architecture<GameArchitecture>.Interface;
    }
}
