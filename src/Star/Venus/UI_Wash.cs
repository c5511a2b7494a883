/*
 * A panel where tapping an item button (a box, two shells, four rings, two bracelets) starts an
 * opening flow. Each flow clones the tapped button and hides the original, then slides the
 * background down and flies the clone upward. The clone is swapped for a DragonBones armature
 * whose slots show the chosen variant, and the armature plays a chain of animations. Each stage is
 * linked to the next by a "complete" listener that removes itself and adds the next handler. The
 * last stage gives the button a new sprite, strips its listeners and hands it to GetEnd, which
 * shows a reward card. The shell, ring and bracelet flows each keep a type field that stays
 * non-zero while they run, so only one item of that kind can be in progress at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using Model;
using DG.Tweening;
using DragonBones;
namespace Star.Venus
{
	public class UI_Wash : UIPanel
	{
		public const string Name = "UI_Wash";

		[SerializeField]
		public Transform boxArmature;

		[SerializeField]
		public Transform beiArmature;

		[SerializeField]
		public Transform braceletArmature;

		[SerializeField]
		public Transform ringArmature;

		[SerializeField]
		public Button btnBox;

		[SerializeField]
		public Button btnBei2;

		[SerializeField]
		public Button btnBei1;

		[SerializeField]
		public Button btnRing1;

		[SerializeField]
		public Button btnRing2;

		[SerializeField]
		public Button btnRing3;

		[SerializeField]
		public Button btnRing4;

		[SerializeField]
		public Button btnBracelet1;

		[SerializeField]
		public Button btnBracelet2;

		[SerializeField]
		public Image zhenzhu;

		[SerializeField]
		public Button btnClose;

		[SerializeField]
		public Image get;

		[SerializeField]
		public Transform jianding;

		[SerializeField]
		public Image info;

		[SerializeField]
		public Text name;

		[SerializeField]
		public Text count;

		[SerializeField]
		public Button btn_toBag;

		[SerializeField]
		public Button btn_sell;

		[SerializeField]
		public Image icon;

		/// <summary>
		/// Backing store for mData; it stays null until the mData getter first creates it.
		/// </summary>
		private UI_WashData mPrivateData = null;

		/// <summary>
		/// Shell in progress: 0 means none, 1 or 2 means that shell's flow is running; BeiEnd sets
		/// it back to 0.
		/// </summary>
		private int beiType;

		/// <summary>
		/// Ring in progress, 0 or 1 to 4; it is the lock and also selects the reward in
		/// RingWashEnd.
		/// </summary>
		private int ringType;

		/// <summary>
		/// Stage counter for the ring flow, raised by RingWashDaiji; values 1 to 3 pick kai_1 to
		/// kai_3, and any higher value ends the flow.
		/// </summary>
		private int ringCount;

		/// <summary>
		/// Bracelet in progress, 0 or 1 to 2, used like ringType.
		/// </summary>
		private int braceletType;

		/// <summary>
		/// Stage counter for the bracelet flow, raised by BraceletWashDaiji and read by
		/// BraceletWashEnd.
		/// </summary>
		private int braceletCount;

		/// <summary>
		/// Assigning null through mData also clears the base mUIData, and the next read of mData
		/// creates a fresh UI_WashData.
		/// </summary>
		protected override void ClearUIComponents()
		{
			boxArmature = null;
			beiArmature = null;
			braceletArmature = null;
			ringArmature = null;
			btnBox = null;
			btnBei2 = null;
			btnBei1 = null;
			btnRing1 = null;
			btnRing2 = null;
			btnRing3 = null;
			btnRing4 = null;
			btnBracelet1 = null;
			btnBracelet2 = null;
			zhenzhu = null;
			btnClose = null;
			get = null;
			jianding = null;
			info = null;
			name = null;
			count = null;
			btn_toBag = null;
			btn_sell = null;
			icon = null;
			mData = null;
		}

		/// <summary>
		/// Never returns null, because the mData getter creates the data object on demand.
		/// </summary>
		public UI_WashData Data
		{
			get
			{
				return mData;
			}
		}

		/// <summary>
		/// The setter writes both the base mUIData and the private field so that they stay the same
		/// object.
		/// </summary>
		private UI_WashData mData
		{
			get
			{
				return mPrivateData ?? (mPrivateData = new UI_WashData());
			}
			set
			{
				mUIData = value;
				mPrivateData = value;
			}
		}

		/// <summary>
		/// Each lambda fixes an index and its button so one handler serves several buttons. The
		/// index later becomes an armature slot's displayIndex as index minus 1.
		/// </summary>
		protected override void OnInit(IUIData uiData = null)
		{
			mData = uiData as UI_WashData ?? new UI_WashData();
			btnBox.onClick.AddListener(OpenBox);
			btnBei1.onClick.AddListener(delegate
			{
				OpenBei(1, btnBei1);
			});
			btnBei2.onClick.AddListener(delegate
			{
				OpenBei(2, btnBei2);
			});
			btnRing1.onClick.AddListener(delegate
			{
				WashRing(1, btnRing1);
			});
			btnRing2.onClick.AddListener(delegate
			{
				WashRing(2, btnRing2);
			});
			btnRing3.onClick.AddListener(delegate
			{
				WashRing(3, btnRing3);
			});
			btnRing4.onClick.AddListener(delegate
			{
				WashRing(4, btnRing4);
			});
			btnBracelet1.onClick.AddListener(delegate
			{
				WashBracelet(1, btnBracelet1);
			});
			btnBracelet2.onClick.AddListener(delegate
			{
				WashBracelet(2, btnBracelet2);
			});
			btnClose.onClick.AddListener(CloseSelf);
			// Going to the bag only hides the reward card; the item button stays visible.
			btn_toBag.onClick.AddListener(delegate
			{
				get.gameObject.SetActive(false);
			});
			// This first sell handler is replaced, because GetEnd removes all sell listeners
			// before adding its own.
			btn_sell.onClick.AddListener(delegate
			{
				get.gameObject.SetActive(false);
			});
		}

		/// <summary>
		/// Bracelet flow: clone flies up, then daiji, kai_1, kai_2 and kai_3 play before the reward
		/// shows. Count and type are reset per tap; a tap while a bracelet is in the wash (its type
		/// not yet back to 0) is ignored.
		/// </summary>
		private void WashBracelet(int type, Button btn)
		{
			// A second tap while a bracelet is in progress returns here, so the stage counter and
			// listeners of the running flow are not disturbed.
			if (braceletType != 0)
			{
				return;
			}
			braceletType = type;
			braceletCount = 0;
			UnityArmatureComponent armature = braceletArmature.GetComponent<UnityArmatureComponent>();
			GameObject obj = btn.gameObject;
			// The clone is parented two levels up with world position kept, so it can fly outside
			// the button's own container; its position is also copied explicitly.
			GameObject clone = Object.Instantiate(obj, obj.transform.parent.parent, true);
			clone.SetActive(true);
			clone.transform.position = btn.gameObject.transform.position;
			// A zero-duration tween snaps the clone's scale to 1 at once.
			clone.transform.DOScale(1f, 0f);
			obj.SetActive(false);
			// The background slides down first; only after that does the clone grow and fly to (0,
			// 860) over one second.
			transform.Find("bg").gameObject.transform.DOLocalMoveY(-267f, 0.5f).OnComplete(delegate
			{
				clone.transform.DOScale(2f, 1f);
				clone.transform.DOLocalMove(new Vector3(0f, 860f), 1f).SetEase(Ease.InOutBack).OnComplete(delegate
				{
					clone.SetActive(false);
					braceletArmature.gameObject.SetActive(true);
					// Picks the bracelet's artwork: type 1 shows display 0 of slot huan_1, and
					// type 2 shows display 1.
					armature.armature.GetSlot("huan_1").displayIndex = type - 1;
					Object.Destroy(clone);
					// Starts the stage chain with a direct call, which takes braceletCount from 0
					// to 1.
					BraceletWashDaiji("");
				});
			});
		}

		/// <summary>
		/// Alternates with BraceletWashEnd. Trace: call gives count 1 and plays daiji; its
		/// completion runs End(1), which plays kai_1. That completion comes back here as count 2,
		/// then a one-second tween leads to End(2) and kai_2. Then count 3 leads to End(3) and
		/// kai_3, and count 4 leads to End's default branch.
		/// </summary>
		private void BraceletWashDaiji(string type, EventObject eventobject = null)
		{
			braceletCount++;
			UnityArmatureComponent armature = braceletArmature.GetComponent<UnityArmatureComponent>();
			// Only the first stage waits on the armature's daiji animation, so this is the only
			// place the listener is switched to BraceletWashEnd.
			if (braceletCount == 1)
			{
				armature.RemoveEventListener("complete", BraceletWashDaiji);
				armature.animation.Play("daiji", 1);
				armature.AddEventListener("complete", BraceletWashEnd);
			}
			else
			{
				// Later stages wait on a one-second scale tween of the panel to 1 instead of an
				// animation event, then call BraceletWashEnd themselves.
				transform.DOScale(1f, 1f).OnComplete(delegate
				{
					BraceletWashEnd("");
				});
			}
		}

		private void BraceletWashEnd(string type, EventObject eventobject = null)
		{
			UnityArmatureComponent armature = braceletArmature.GetComponent<UnityArmatureComponent>();
			// Removing this handler first keeps one kai animation's completion from also
			// re-entering the end step.
			armature.RemoveEventListener("complete", BraceletWashEnd);
			switch (braceletCount)
			{
			case 1:
				armature.animation.Play("kai_1", 1);
				armature.AddEventListener("complete", BraceletWashDaiji);
				break;
			case 2:
				armature.animation.Play("kai_2", 1);
				armature.AddEventListener("complete", BraceletWashDaiji);
				break;
			case 3:
				armature.animation.Play("kai_3", 1);
				armature.AddEventListener("complete", BraceletWashDaiji);
				break;
			default:
				{
					// Reached once braceletCount passes 3. The armature is hidden and the tapped
					// button comes back with its new sprite.
					braceletArmature.gameObject.SetActive(false);
					switch (braceletType)
					{
					case 1:
						btnBracelet1.GetComponent<Image>().sprite = AtlasManager.Instance.GetIcon("icon_gudong2_2");
						// Removing the button's listeners keeps an opened bracelet from starting a
						// new wash.
						btnBracelet1.onClick.RemoveAllListeners();
						btnBracelet1.gameObject.SetActive(true);
						GetEnd("黄金手镯", 5000, "icon_gudong2_2", btnBracelet1);
						break;
					case 2:
						btnBracelet2.GetComponent<Image>().sprite = AtlasManager.Instance.GetIcon("icon_gudong2_1");
						btnBracelet2.onClick.RemoveAllListeners();
						btnBracelet2.gameObject.SetActive(true);
						GetEnd("白银手镯", 500, "icon_gudong2_1", btnBracelet2);
						break;
					}
					// Clearing the type unlocks the next bracelet, and the background slides back
					// up to 280.
					braceletType = 0;
					transform.Find("bg").gameObject.transform.DOLocalMoveY(280f, 0.5f);
					break;
				}
			}
		}

		/// <summary>
		/// Same guarded flow as WashBracelet, with four variants, a 2.5x linear scale and a target
		/// of (0, 850); the clone's art is chosen through slot jiezhi_1.
		/// </summary>
		private void WashRing(int type, Button btn)
		{
			if (ringType != 0)
			{
				return;
			}
			ringType = type;
			ringCount = 0;
			UnityArmatureComponent armature = ringArmature.GetComponent<UnityArmatureComponent>();
			GameObject obj = btn.gameObject;
			GameObject clone = Object.Instantiate(obj, obj.transform.parent.parent, true);
			clone.SetActive(true);
			clone.transform.position = btn.gameObject.transform.position;
			clone.transform.DOScale(1f, 0f);
			obj.SetActive(false);
			transform.Find("bg").gameObject.transform.DOLocalMoveY(-267f, 0.5f).OnComplete(delegate
			{
				clone.transform.DOScale(2.5f, 1f).SetEase(Ease.Linear);
				clone.transform.DOLocalMove(new Vector3(0f, 850f), 1f).SetEase(Ease.InOutBack).OnComplete(delegate
				{
					clone.SetActive(false);
					ringArmature.gameObject.SetActive(true);
					armature.armature.GetSlot("jiezhi_1").displayIndex = type - 1;
					Object.Destroy(clone);
					RingWashDaiji("");
				});
			});
		}

		/// <summary>
		/// Same stage logic as BraceletWashDaiji: daiji plays on the first stage only, and later
		/// stages use the one-second panel tween before RingWashEnd.
		/// </summary>
		private void RingWashDaiji(string type, EventObject eventobject = null)
		{
			ringCount++;
			UnityArmatureComponent armature = ringArmature.GetComponent<UnityArmatureComponent>();
			if (ringCount == 1)
			{
				armature.RemoveEventListener("complete", RingWashDaiji);
				armature.animation.Play("daiji", 1);
				armature.AddEventListener("complete", RingWashEnd);
			}
			else
			{
				transform.DOScale(1f, 1f).OnComplete(delegate
				{
					RingWashEnd("");
				});
			}
		}

		/// <summary>
		/// Counts 1 to 3 play kai_1 to kai_3 and hand control back to RingWashDaiji; any other
		/// count gives out the reward for ringType.
		/// </summary>
		private void RingWashEnd(string type, EventObject eventobject = null)
		{
			UnityArmatureComponent armature = ringArmature.GetComponent<UnityArmatureComponent>();
			armature.RemoveEventListener("complete", RingWashEnd);
			if (ringCount == 1)
			{
				armature.animation.Play("kai_1", 1);
				armature.AddEventListener("complete", RingWashDaiji);
			}
			else if (ringCount == 2)
			{
				armature.animation.Play("kai_2", 1);
				armature.AddEventListener("complete", RingWashDaiji);
			}
			else if (ringCount == 3)
			{
				armature.animation.Play("kai_3", 1);
				armature.AddEventListener("complete", RingWashDaiji);
			}
			else
			{
				// Each ring case swaps in the revealed sprite and resizes the button to it with
				// SetNativeSize. It then strips the listeners and shows the button before calling
				// GetEnd with that ring's name, count and icon.
				ringArmature.gameObject.SetActive(false);
				switch (ringType)
				{
				case 1:
					btnRing1.GetComponent<Image>().sprite = AtlasManager.Instance.GetIcon("icon_gudong1_1");
					btnRing1.onClick.RemoveAllListeners();
					btnRing1.GetComponent<Image>().SetNativeSize();
					btnRing1.gameObject.SetActive(true);
					GetEnd("银戒指", 100, "icon_gudong1_1", btnRing1);
					break;
				case 2:
					btnRing2.GetComponent<Image>().sprite = AtlasManager.Instance.GetIcon("icon_gudong1_2");
					btnRing2.onClick.RemoveAllListeners();
					btnRing2.GetComponent<Image>().SetNativeSize();
					btnRing2.gameObject.SetActive(true);
					GetEnd("蓝宝石戒指", 1000, "icon_gudong1_2", btnRing2);
					break;
				case 3:
					btnRing3.GetComponent<Image>().sprite = AtlasManager.Instance.GetIcon("icon_gudong1_3");
					btnRing3.onClick.RemoveAllListeners();
					btnRing3.GetComponent<Image>().SetNativeSize();
					btnRing3.gameObject.SetActive(true);
					GetEnd("钻石戒指", 10000, "icon_gudong1_3", btnRing3);
					break;
				case 4:
					btnRing4.GetComponent<Image>().sprite = AtlasManager.Instance.GetIcon("icon_gudong1_4");
					btnRing4.onClick.RemoveAllListeners();
					btnRing4.GetComponent<Image>().SetNativeSize();
					btnRing4.gameObject.SetActive(true);
					GetEnd("红宝石戒指", 1000, "icon_gudong1_4", btnRing4);
					break;
				}
				// Unlocks the ring flow and returns the background to its raised position.
				ringType = 0;
				transform.Find("bg").gameObject.transform.DOLocalMoveY(280f, 0.5f);
			}
		}

		/// <summary>
		/// Shell flow: daiji, then kai, then the reward. It has no stage counter; like the rings and
		/// bracelets, one shell opens at a time.
		/// </summary>
		private void OpenBei(int type, Button btn)
		{
			if (beiType != 0)
			{
				return;
			}
			beiType = type;
			UnityArmatureComponent armature = beiArmature.GetComponent<UnityArmatureComponent>();
			GameObject obj = btn.gameObject;
			// The clone and flight follow the other flows; here the target is (13, 833) with a 2x
			// linear scale.
			GameObject clone = Object.Instantiate(obj, obj.transform.parent.parent, true);
			clone.SetActive(true);
			clone.transform.position = btn.gameObject.transform.position;
			clone.transform.DOScale(1f, 0f);
			obj.SetActive(false);
			transform.Find("bg").gameObject.transform.DOLocalMoveY(-267f, 0.5f).OnComplete(delegate
			{
				clone.transform.DOScale(2f, 1f).SetEase(Ease.Linear);
				clone.transform.DOLocalMove(new Vector3(13f, 833f), 1f).SetEase(Ease.InOutBack).OnComplete(delegate
				{
					clone.SetActive(false);
					beiArmature.gameObject.SetActive(true);
					// All four shell slots get the same index, so the pearl, the shell and both
					// casing parts all show the tapped variant.
					armature.armature.GetSlot("zhenzhu_1").displayIndex = type - 1;
					armature.armature.GetSlot("bei_1").displayIndex = type - 1;
					armature.armature.GetSlot("kaike_1").displayIndex = type - 1;
					armature.armature.GetSlot("ke_1").displayIndex = type - 1;
					Object.Destroy(clone);
					// Shells have a fixed two-step chain: daiji completes into BeiDaijiEnd, which
					// plays kai and completes into BeiEnd.
					armature.animation.Play("daiji", 1);
					armature.AddEventListener("complete", BeiDaijiEnd);
				});
			});
		}

		private void BeiDaijiEnd(string type, EventObject eventobject = null)
		{
			UnityArmatureComponent armature = beiArmature.GetComponent<UnityArmatureComponent>();
			armature.RemoveEventListener("complete", BeiDaijiEnd);
			armature.animation.Play("kai", 1);
			armature.AddEventListener("complete", BeiEnd);
		}

		private void BeiEnd(string type, EventObject eventobject = null)
		{
			UnityArmatureComponent armature = beiArmature.GetComponent<UnityArmatureComponent>();
			armature.RemoveEventListener("complete", BeiEnd);
			beiArmature.gameObject.SetActive(false);
			// Shell 1 hides its button and that button's parent and shows the separate zhenzhu
			// image. Any other beiType takes the else branch and reuses its button with the pearl
			// sprite.
			if (beiType == 1)
			{
				btnBei1.onClick.RemoveAllListeners();
				btnBei1.gameObject.SetActive(false);
				btnBei1.transform.parent.gameObject.SetActive(false);
				zhenzhu.gameObject.SetActive(true);
				GetEnd("小珍珠", 100, "icon_zhenzhu_2", btnBei1);
			}
			else
			{
				btnBei2.GetComponent<Image>().sprite = AtlasManager.Instance.GetIcon("icon_zhenzhu_1");
				btnBei2.GetComponent<Image>().SetNativeSize();
				btnBei2.onClick.RemoveAllListeners();
				btnBei2.gameObject.SetActive(true);
				GetEnd("黑珍珠", 1000, "icon_zhenzhu_1", btnBei2);
			}
			beiType = 0;
			transform.Find("bg").gameObject.transform.DOLocalMoveY(280f, 0.5f);
		}

		/// <summary>
		/// The box has no type lock; the button is hidden for the whole flow and loses its
		/// listeners at the end.
		/// </summary>
		private void OpenBox()
		{
			GameObject obj = btnBox.gameObject;
			GameObject clone = Object.Instantiate(obj, obj.transform.parent.parent, true);
			clone.SetActive(true);
			clone.transform.position = btnBox.gameObject.transform.position;
			clone.transform.DOScale(1f, 0f);
			obj.SetActive(false);
			transform.Find("bg").gameObject.transform.DOLocalMoveY(-267f, 0.5f).OnComplete(delegate
			{
				clone.transform.DOScale(2f, 1f).SetEase(Ease.Linear);
				clone.transform.DOLocalMove(new Vector3(0f, 975f), 1f).SetEase(Ease.InOutBack).OnComplete(delegate
				{
					clone.SetActive(false);
					boxArmature.gameObject.SetActive(true);
					Object.Destroy(clone);
					UnityArmatureComponent armature = boxArmature.GetComponent<UnityArmatureComponent>();
					armature.animation.Play("daiji", 1);
					armature.AddEventListener("complete", BoxDaijiEnd);
				});
			});
		}

		private void BoxDaijiEnd(string type, EventObject eventobject = null)
		{
			UnityArmatureComponent armature = boxArmature.GetComponent<UnityArmatureComponent>();
			armature.RemoveEventListener("complete", BoxDaijiEnd);
			armature.animation.Play("kai", 1);
			// The final box step is an anonymous listener that restores the button with the
			// treasure sprite, raises the background and opens the reward card.
			armature.AddEventListener("complete", delegate(string b, EventObject eventObject)
			{
				boxArmature.gameObject.SetActive(false);
				btnBox.GetComponent<Image>().sprite = AtlasManager.Instance.GetIcon("icon_baoxiang1_1");
				btnBox.onClick.RemoveAllListeners();
				btnBox.gameObject.SetActive(true);
				transform.Find("bg").gameObject.transform.DOLocalMoveY(280f, 0.5f);
				GetEnd("一箱财宝", 100000, "icon_baoxiang1_1", btnBox);
			});
		}

		/// <summary>
		/// Shows the reward card for one item. The two buttons are snapped off-screen at x -1000
		/// and 1000 and the info panel is shrunk to 0.01 at once. The jianding armature then plays
		/// kaishi, and when it completes the buttons slide in to -285 and 300.
		/// </summary>
		private void GetEnd(string name, int count, string icon, Button btn)
		{
			get.gameObject.SetActive(true);
			btn_toBag.transform.DOLocalMoveX(-1000f, 0f);
			btn_sell.transform.DOLocalMoveX(1000f, 0f);
			info.transform.DOScale(0.01f, 0f);
			this.icon.sprite = AtlasManager.Instance.GetIcon(icon);
			this.icon.SetNativeSize();
			this.icon.gameObject.SetActive(false);
			UnityArmatureComponent dragon = jianding.GetComponent<UnityArmatureComponent>();
			dragon.animation.Play("kaishi", 1);
			// The listener removes itself, so the listeners of earlier cards do not pile up.
			ListenerDelegate<EventObject> kaishiEnd = null;
			kaishiEnd = delegate
			{
				dragon.RemoveEventListener("complete", kaishiEnd);
				// After kaishi, daiji is played with a play count of -1.
				dragon.animation.Play("daiji", -1);
				btn_toBag.transform.DOLocalMoveX(-285f, 0.5f);
				btn_sell.transform.DOLocalMoveX(300f, 0.5f);
			};
			dragon.AddEventListener("complete", kaishiEnd);
			// The icon is hidden while it tweens toward 0.01 for one second, so this tween only
			// delays the reveal. After it, the icon and the info panel pop to full scale with an
			// elastic ease.
			this.icon.transform.DOScale(0.01f, 1f).OnComplete(delegate
			{
				this.icon.gameObject.SetActive(true);
				this.icon.transform.DOScale(1f, 0.75f).SetEase(Ease.InOutElastic);
				info.transform.DOScale(1f, 0.75f).SetEase(Ease.InOutElastic);
			});
			this.name.text = name;
			// The count is prefixed with a multiplication sign, so 5000 shows as ×5000.
			this.count.text = "×" + count;
			// Sell handlers are replaced on every card, so selling always acts on the button
			// passed to this call, which is captured by the lambda below.
			btn_sell.onClick.RemoveAllListeners();
			btn_sell.onClick.AddListener(delegate
			{
				btn.gameObject.SetActive(false);
				// Only the button named bei1 has the extra zhenzhu image, so selling it hides that
				// image as well.
				if (btn.gameObject.name.Equals("bei1"))
				{
					zhenzhu.gameObject.SetActive(false);
				}
				get.gameObject.SetActive(false);
			});
		}

		/// <summary>
		/// The open, show, hide and close hooks are empty; all wiring happens in OnInit.
		/// </summary>
		protected override void OnOpen(IUIData uiData = null)
		{
		}

		protected override void OnShow()
		{
		}

		protected override void OnHide()
		{
		}

		protected override void OnClose()
		{
		}
	}
}
