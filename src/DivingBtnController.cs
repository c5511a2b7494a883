/*
 * A press-and-hold button for diving. While held, every frame passes its type to
 * DivingController.DoUpdate (0 to dive, 1 to rise). The sprite shows icon_up1 while pressed and
 * icon_up0 after release.
 */
using DragonBones;
using QFramework;
using Star.Venus;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DivingBtnController : MonoBehaviour, IPointerDownHandler,IPointerUpHandler
{
    [SerializeField]
    private GameObject Main;
    //0下潜，1上浮
    [SerializeField]
    private int type;
    private bool isPointerDown;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Looks up DivingController on Main every frame the button is down.
        if(isPointerDown)
            Main.GetComponent<DivingController>().DoUpdate(type);
    }

    /**
    当鼠标按下时
*/
    public void OnPointerDown(PointerEventData eventData)
    {
        GetComponent<Image>().sprite = Singleton<AtlasManager>.Instance.GetIcon("icon_up1");
        isPointerDown = true;
    }

    /**
     当鼠标抬起时
 */
    public void OnPointerUp(PointerEventData eventData)
    {
        GetComponent<Image>().sprite = Singleton<AtlasManager>.Instance.GetIcon("icon_up0");
        isPointerDown = false;
    }
}
