/*
 * Tracks dive depth and scrolls the scene to match, driven by DoUpdate, which the dive buttons
 * call once per frame while held. Depth changes by a fixed 0.02 per call, so it depends on frame
 * rate. The layers move at 463 units per second. At first bg, bg2 and both aquatic layers move
 * together between local y 388 and 3166. When bg reaches 3166, changeDepth records the depth.
 * Deeper than that, only the two aquatic layers scroll, leapfrogging by 2778 and asking Main to
 * swap fish. ShowDepthText updates the label, slider and back button after every call.
 */
using DG.Tweening;
using QFramework;
using Star.Venus;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DivingController : MonoBehaviour
{
    [SerializeField]
    private GameObject btnUp;
    [SerializeField]
    private GameObject btnDown;
    [SerializeField]
    private GameObject aquatic;
    [SerializeField]
    private GameObject aquatic2;
    [SerializeField]
    private Text depthText;
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private GameObject btnBack;

    private GameObject bg;
    private GameObject bg2;
    private float aquaticY1;
    private const float speed = 463;
    private const float depthSpeed = 0.02f;
    private float depth = 1;
    private static int maxDepth = 100;
    /// <summary>
    /// Starts at 100, so the first phase applies below depth 100 until bg reaches its lower limit.
    /// </summary>
    private float changeDepth = maxDepth * 1;
    private float aquaticY2 = 2778;
    public void Init()
    {
        depth = 1;
        ShowDepthText();
    }

    private void ShowDepthText()
    {
        
        // Floors the depth, so 1.98 shows as "1m".
        depthText.text= Math.Floor(depth) + "m";
        slider.value = depth / maxDepth;
        // Ceiling(depth) is 1 only for depth in (0, 1], so the back button shows only at the
        // surface.
        btnBack.SetActive((int)Math.Ceiling(depth) == 1);
    }
    // Start is called before the first frame update
    void Start()
    {
        bg = transform.Find("bg").gameObject;
        bg2 = transform.Find("bg2").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void DoUpdate(int type)
    {
        if (type == 1)
        {
            // Rising stops at or below 1, but one step from 1.01 can still leave depth at 0.99.
            if (depth <= 1)
                return;
            depth -= depthSpeed;
        }
        else
        {
            // Diving is allowed while depth is at most 100, so the last step can end just above
            // 100.
            if (depth > maxDepth)
                return;
            depth += depthSpeed;
        }
        // Local speed shadows the constant; this is the per-frame distance.
        var speed = DivingController.speed * Time.deltaTime;
        if (bg.transform.localPosition.y <= 3166 && changeDepth > depth)
        {
            var value = bg.transform.localPosition.y + speed * (type == 1 ? -1 : 1);
            // Moves the layers only while bg is inside 388..3166; a step that would cross a limit
            // is handled by the clamps below.
            if (bg.transform.localPosition.y >= 388  && bg.transform.localPosition.y <= 3166)
            {
                bg.transform.DOLocalMoveY(value, 0);
                bg2.transform.DOLocalMoveY(value, 0);
                aquatic.transform.DOLocalMoveY(aquatic.transform.localPosition.y + speed * (type == 1 ? -1 : 1), 0);
                aquatic2.transform.DOLocalMoveY(aquatic2.transform.localPosition.y + speed * (type == 1 ? -1 : 1), 0);
            }
            // bg is pinned at 3166 and the aquatic layers are reset one screen apart (0 and
            // -2778). changeDepth = depth sends deeper moves to the else branch; rising back above
            // that depth scrolls bg again.
            if(Math.Floor(value) >= 3166)
            {
                //原画面的下一个，把这个放上去
                bg.transform.DOLocalMoveY(3166, 0);
                bg2.transform.DOLocalMoveY(3166, 0);
                aquatic.gameObject.transform.DOLocalMoveY(0, 0);
                aquatic2.gameObject.transform.DOLocalMoveY(-2778, 0);
                changeDepth = depth;
            }
            else if (Math.Floor(value) <= 388)
            {
                bg.transform.DOLocalMoveY(388, 0);
                bg2.transform.DOLocalMoveY(388, 0);
                aquatic.gameObject.transform.DOLocalMoveY(-2789, 0);
                aquatic2.gameObject.transform.DOLocalMoveY(-5567, 0);
                changeDepth = float.MaxValue;
                depth = 1;
            }
        }
        else
        {
            aquatic.transform.DOLocalMoveY(aquatic.transform.localPosition.y + speed * (type == 1 ? -1 : 1), 0);
            aquatic2.transform.DOLocalMoveY(aquatic2.transform.localPosition.y + speed * (type == 1 ? -1 : 1), 0);
            // Wraps a layer that left the 2778 band to the far side of the other layer. For
            // example, aquatic at 2780 with aquatic2 at 2 moves to -2776, and Main refreshes that
            // layer's fish for the current depth.
            if(aquatic.transform.localPosition.y > 2778)
            {
                aquatic.transform.DOLocalMoveY(aquatic2.transform.localPosition.y - 2778, 0);
                UIKit.GetPanel<Main>().ChangeFish(1, depth);
            }
            else if (aquatic.transform.localPosition.y < -2778)
            {
                aquatic.transform.DOLocalMoveY(aquatic2.transform.localPosition.y + 2778, 0);
                UIKit.GetPanel<Main>().ChangeFish(1, depth);
            }

            if (aquatic2.transform.localPosition.y > 2778)
            {
                aquatic2.transform.DOLocalMoveY(aquatic.transform.localPosition.y - 2778, 0);
                UIKit.GetPanel<Main>().ChangeFish(2, depth);
            }
            else if (aquatic2.transform.localPosition.y < -2778)
            {
                aquatic2.transform.DOLocalMoveY(aquatic.transform.localPosition.y + 2778, 0);
                UIKit.GetPanel<Main>().ChangeFish(2, depth);
            }
        }
        

        ShowDepthText();
    }

}
