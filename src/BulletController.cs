/*
 * Reacts to a bullet's 2D trigger contacts; only the "bao" and "fish" tags do anything. For "bao",
 * GetBao flies a copy of the pickup to the centre and then into the Main panel's button. A fish
 * with a FishController is stopped and plays "si" with play count 2. When that animation
 * completes, FishDeadListener removes its own listener and calls ReStart on the fish. A fish
 * without one is hidden and replaced by a clone that plays "si" and destroys itself on completion.
 * A copy of the "word" popup rises 200 units and is then destroyed.
 */
using DragonBones;
using DG.Tweening;
using QFramework;
using Star.Venus;
using UnityEngine;

public class BulletController : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("触发子弹碰撞,打到"+other.tag);
        if (other.tag.Equals("bao"))
        {
            GetBao(other);
            return;
        }
        if (!other.tag.Equals("fish"))
        {
            return;
        }
        var parent = this.transform.parent.gameObject;
        var nowFish = other.transform.parent.gameObject;


        FishController fishController = nowFish.GetComponent<FishController>();
        if (fishController != null)
        {
            //播放死亡动画
            fishController.Stop();
            var fishDragonB = nowFish.GetComponent<UnityArmatureComponent>();
            fishDragonB.animation.Play("si", 2);
            // Each hit has its own fish and listener, so later hits of this bullet leave them alone.
            ListenerDelegate<EventObject> listener = null;
            // The listener is declared null first so the lambda can capture its own delegate and
            // pass it on for removal.
            listener = (string type, EventObject eventObject) => FishDeadListener(nowFish, listener);
            fishDragonB.AddEventListener(EventObject.COMPLETE, listener);
        }
        else
        {
            //复制鱼的动画
            GameObject nFish = GameObject.Instantiate(nowFish);
            var fishDragonB = nowFish.GetComponent<UnityArmatureComponent>();
            // The clone is given the same skin index as the hit fish on slots 1_1 to 1_4.
            var idx = fishDragonB.armature.GetSlot("1_3").displayIndex;
            nowFish.SetActive(false);

            nFish.SetActive(true);
            nFish.transform.Find("Colider").gameObject.SetActive(false);
            // Reparents the clone to the fish's grandparent, the same level as the "word"
            // template.
            nFish.transform.parent = nowFish.transform.parent.parent;  
            nFish.transform.DOScale(100, 0);
            // A nonzero quaternion y means the fish is turned about the y axis, so the clone gets
            // the same 180-degree flip.
            if(nowFish.transform.rotation.y != 0)
                nFish.transform.DORotate(new Vector3(0, 180, 0),0);   
            nFish.transform.DOMove(nowFish.transform.position, 0);

            var nFishDragonB = nFish.GetComponent<UnityArmatureComponent>();
            nFishDragonB.armature.GetSlot("1_3").displayIndex = idx;
            nFishDragonB.armature.GetSlot("1_2").displayIndex = idx;
            nFishDragonB.armature.GetSlot("1_1").displayIndex = idx;
            nFishDragonB.armature.GetSlot("1_4").displayIndex = idx;
            nFishDragonB.animation.Play("si", 2);
            nFishDragonB.AddEventListener(EventObject.COMPLETE, (string type, EventObject eventObject) =>
            {
                Destroy(nFish);
            });

            // The "word" child of the grandparent serves as a template and is copied for each hit.
            var word = Instantiate(nowFish.transform.parent.parent.transform.Find("word")).gameObject;
            word.gameObject.SetActive(true);
            word.transform.parent = nowFish.transform.parent.parent;
            word.transform.DOScale(100, 0);
            // The rise starts only after the copy is placed at the fish's position, and the copy
            // is destroyed after its 0.5 s climb.
            word.transform.DOMove(nowFish.transform.position, 0).OnComplete(()=> {
                word.transform.DOLocalMoveY(word.transform.localPosition.y + 200, 0.5f).OnComplete(() =>
                {
                    Destroy(word);
                });
            });
        }
        
    }

    private void GetBao(Collider2D other)
    {
        // Hiding the hit object keeps it from triggering again while its animated copy plays.
        other.gameObject.SetActive(false);
        var bao = Instantiate(other.transform.parent.gameObject);
        var effect = bao.transform.Find("effect").gameObject;

        var baoImg = bao.transform.Find("bao").GetComponent<BoxCollider2D>();
        // The copy's collider is switched off so bullets do not hit the copy too.
        baoImg.enabled = false;

        bao.SetActive(true);
        bao.transform.Find("bao").gameObject.SetActive(true);
        bao.transform.parent = other.transform.parent.parent;
        bao.transform.DOScale(1, 0f);
        bao.transform.position = other.transform.parent.position;
        bao.transform.DOMove(Vector3.zero, 0.5f).OnComplete(()=> {
            effect.SetActive(true);

            // Scale is already 1 from the earlier DOScale, so this tween only waits one second
            // while the effect shows.
            bao.transform.DOScale(1, 1).OnComplete(() =>
            {
                effect.SetActive(false);
                bao.transform.DOScale(0, 1);
                bao.transform.DOMove(UIKit.GetPanel<Main>().getBtnPos(), 1).OnComplete(()=> {     
                    Destroy(bao);
                });
            });
        });
    }

    /// <summary>
    /// Removes the hit's own listener first so a replayed animation does not call it again, then
    /// sends that fish back to its start.
    /// </summary>
    private void FishDeadListener(GameObject nowFish, ListenerDelegate<EventObject> listener)
    {
        nowFish.GetComponent<UnityArmatureComponent>().RemoveEventListener(EventObject.COMPLETE, listener);
        nowFish.GetComponent<FishController>().ReStart();

    }
}
