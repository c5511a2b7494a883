/*
 * Turns the first touch into aim-and-charge input for the Main panel. A new touch aims, a held
 * touch keeps aiming while xuli grows by frame time, and a release shoots with the charge gathered
 * so far. Charge is capped at 3, and reaching the cap fires at once. Touch points become world
 * points at this object's depth from the camera.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using QFramework;
using Star.Venus;
public class ScreenClick : MonoBehaviour
{
    bool isClick;
    float xuli;
    // Start is called before the first frame update
    void Start()
    {
    }
    void Update()
    {
        if (Input.touchCount > 0)
        {
            // While any UI object is selected, touches are ignored, and isClick stays as it was.
            if (EventSystem.current.currentSelectedGameObject != null)
            {
                return;
            }
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                isClick = true;
                // A new touch resets the charge, so the first Turn call gets 0.
                xuli = 0;
                var wpos1 = myscreenToworld(touch.position, transform);
                UIKit.GetPanel<Main>().Turn(wpos1, xuli);
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // isClick blocks a release after an auto-fire at the cap, so one touch never
                // shoots twice.
                if (!isClick)
                {
                    return;
                }
                var wpos1 = myscreenToworld(touch.position, transform);
                UIKit.GetPanel<Main>().Shoot(wpos1, xuli);
                isClick = false;
                xuli = 0;
            }
            else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                if (!isClick)
                {
                    return;
                }
                var wpos1 = myscreenToworld(touch.position, transform);
                UIKit.GetPanel<Main>().Turn(wpos1, xuli);
                xuli += Time.deltaTime;
                // After a hold of, say, 3.01 seconds, the charge clamps to 3 and fires, and the
                // later release is ignored.
                if (xuli > 3)
                {
                    xuli = 3;
                    UIKit.GetPanel<Main>().Shoot(wpos1, xuli);
                    isClick = false;
                    xuli = 0;
                }
            }
        }
    }
    public Vector3 myscreenToworld(Vector3 mousepos, Transform targetTransform)
    {
        // Projecting the camera-to-object vector onto camera forward gives depth along the view
        // axis; a camera at z -10 facing +z and an object at z 0 give 10, so the touch maps onto
        // the object's plane.
        var v1 = Vector3.Project(targetTransform.position - Camera.main.transform.position, Camera.main.transform.forward);
        return Camera.main.ScreenToWorldPoint(new Vector3(mousepos.x, mousepos.y, v1.magnitude));
    }
}
