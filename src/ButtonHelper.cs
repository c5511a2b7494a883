/*
 * Gives a UI element press feedback and click throttling. Pointer down shrinks it with a short
 * DOTween scale tween, and pointer up springs it back with an elastic ease. A click plays the
 * button sound and starts a cooldown of interval seconds. During the cooldown an EventTrigger on
 * the same object is disabled, and ResetCD, scheduled with Invoke, re-enables it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

/// <summary>
/// 按钮特效
/// </summary>
public class ButtonHelper : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {
    [SerializeField]
    private bool playSound = true;
    [SerializeField]
    private bool playAnimation = true;
    [SerializeField]
    private float interval = 0.1f;//点击间隔，单位秒

    private EventTrigger trigger;//按钮上的EventTrigger
    private Vector3 scale;
    private Vector3 toScale;
    private float PointerDownValue = 0.85f;
    private float PointerDownTime = 0.05f;
    private float PointerUpTime = 0.3f;
    private float PointerUpEaseAmplitude = 2f;
    private bool isClickCD;//是否处于点击CD
    public void OnPointerDown(PointerEventData eventData) {
        if (playAnimation) {
            // Each axis is reduced to its sign: the press target becomes ±0.85 and the restore
            // target ±1, so a mirrored element keeps its flip. For example, localScale (-2, 1, 1)
            // gives toScale (-0.85, 0.85, 0.85) and restores to (-1, 1, 1), not to the original
            // size.
            scale = transform.localScale;

            toScale.x = PointerDownValue;
            toScale.y = PointerDownValue;
            toScale.z = PointerDownValue;

            if (scale.x < 0) {
                toScale.x = -PointerDownValue;
                scale.x = -1;
            } else {
                scale.x = 1;
            }
            if (scale.y < 0) {
                toScale.y = -PointerDownValue;
                scale.y = -1;
            } else {
                scale.y = 1;
            }
            if (scale.z < 0) {
                toScale.z = -PointerDownValue;
                scale.z = -1;
            } else {
                scale.z = 1;
            }

            transform.DOScale(toScale, PointerDownTime);
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        if (playAnimation) {
            // Returns to the sign-only scale captured on pointer down, with an elastic amplitude
            // of 2.
            transform.DOScale(scale, PointerUpTime).SetEase(Ease.OutElastic, PointerUpEaseAmplitude);
        }
    }

    private void ResetCD() {
        isClickCD = false;
        if (trigger != null) {
            trigger.enabled = true;
        }
        // Also cancels any ResetCD still pending, so an early call leaves no scheduled reset
        // behind.
        CancelInvoke("ResetCD");
    }

    public void OnPointerClick(PointerEventData eventData) {
        // The sound plays before the cooldown check, so clicks made during the cooldown are still
        // heard.
        if (playSound) {
            MusicManager.Instance.PlaySound(EffectSoundEnum.button, false);
        }
        //点击CD未结束
        if (isClickCD) {
            return;
        }
        isClickCD = true;
        trigger = transform.GetComponent<EventTrigger>();
        Invoke("ResetCD", interval);
        if (trigger != null) {
            trigger.enabled = false;
        }
    }

    #region interface
    public void SetPlaySound(bool isPlay) {
        playSound = isPlay;
    }

    public void SetPlayAnimation(bool isPlay) {
        playAnimation = isPlay;
    }
    #endregion
    private void OnDestroy() {
        // Stops a pending reset from running after the component is gone.
        CancelInvoke("ResetCD");
        trigger = null;
    }
}
