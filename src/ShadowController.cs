/*
 * Moves a background shadow fish forever. It travels horizontally from its start x to 2000 on the
 * opposite side, in laps of (type * 3 + 5 + NextFloat(5)) * 3 seconds. It also bobs vertically by
 * 100 + NextFloat(100). Type 3 is a group of ten children with random ones hidden, and its scale
 * is divided by 100.
 */
using DG.Tweening;
using DragonBones;
using QFramework;
using UnityEngine;

public class ShadowController : MonoBehaviour
{
    //鱼的类型
    [SerializeField]
    private int type;
    // Start is called before the first frame update
    void Start()
    {
        var pos = this.transform.localPosition;
        // DoShadow runs first, so for type 3 it has already hidden up to four children before the
        // loop below hides up to four more.
        DoShadow(pos.x, pos.x > 0 ? -2000 : 2000, (type * 3 + Singleton<RandomManager>.Instance.NextFloat(5) + 5)*3 );
        DoShadowY(Singleton<RandomManager>.Instance.NextFloat(100) + 100);

        if (type== 3)
        {
            //初始化三级鱼的显示数量
            for (int i = 0; i < 4; i++)
            {
                // Random picks can repeat, so fewer than four may be hidden.
                var idx = Singleton<RandomManager>.Instance.NextInt(10) + 1;
                var fish = this.transform.Find("fish" + idx).gameObject;
                fish.SetActive(false);
            }
            this.transform.DOScale((Singleton<RandomManager>.Instance.NextFloat(60) + 70) / 100, 0);
        }
        else
            this.transform.DOScale(Singleton<RandomManager>.Instance.NextFloat(60) + 70, 0);

    }

    private void DoShadowY(float count)
    {
        // Each leg takes NextFloat(2) + 4 seconds. The return leg starts from the top, so each
        // up-and-down pair ends where it began.
        transform.DOLocalMoveY(this.transform.localPosition.y + count, Singleton<RandomManager>.Instance.NextFloat(2) + 4).OnComplete(() =>
        {
            transform.DOLocalMoveY(this.transform.localPosition.y - count, Singleton<RandomManager>.Instance.NextFloat(2) + 4).OnComplete(() =>
            {
                DoShadowY(count);
            });
        });
    }

    private void DoShadow(float start,float end,float duration)
    {
        if (type == 3)
        {
            // Each lap shows all ten children again, then hides up to four random ones.
            for (int i = 1; i < 11; i++)
            {
                var fish = this.transform.Find("fish" + i).gameObject;
                fish.SetActive(true);
            }

            for (int i = 0; i < 4; i++)
            {
                var idx = Singleton<RandomManager>.Instance.NextInt(10) + 1;
                var fish = this.transform.Find("fish" + idx).gameObject;
                fish.SetActive(false);
            }
        }
        // Snaps to the start, then moves linearly; the completion callback starts the next lap.
        transform.DOLocalMoveX(start, 0);
        transform.DOLocalMoveX(end, duration).SetEase(Ease.Linear).OnComplete(()=> {
            DoShadow(start, end, duration);
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
