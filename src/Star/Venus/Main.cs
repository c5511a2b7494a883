/*
 * Runs a diving mini-game screen. City buttons open other windows or start a dive. StartDiving and
 * BackToBoat move the role and the background layers between the boat and the sea. Turn aims the
 * current weapon, and Shoot fires it in a way chosen by weaponId. The isShooting flag is shared by
 * Shoot, the projectile listeners, DestroyZidan and the weapon-switch button. During a dive, five
 * oxygen bubbles drain on a timer that O2Complete starts and UseO2 ticks, while ChangeFish
 * rebuilds a layer's fish and treasure for a given depth.
 */
using System;
using QFramework;
using DG.Tweening;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Star.Venus
{
	/// <summary>
	/// A UI panel that is also a QFramework controller, so GetModel resolves through
	/// GetArchitecture.
	/// </summary>
	public class Main : UIPanel , IController
	{
		public const string Name = "Main";
		
		#region UI 代码生成 0c05deed-8b9c-4a89-b07c-c844c7fcd7df

		[SerializeField] public RectTransform bg;
		[SerializeField] public Image cloud2;
		[SerializeField] public Image cloud3;
		[SerializeField] public Image cloud1;
		[SerializeField] public RectTransform shadowInit;
		[SerializeField] public RectTransform fishGroupInit;
		[SerializeField] public RectTransform Aquatic;
		[SerializeField] public RectTransform shadow1;
		[SerializeField] public RectTransform fishGroup1;
		[SerializeField] public RectTransform Aquatic2;
		[SerializeField] public RectTransform shadow2;
		[SerializeField] public RectTransform fishGroup2;
		[SerializeField] public RectTransform role;
		[SerializeField] public Image weapon;
		[SerializeField] public Image weapon2;
		[SerializeField] public Image weapon3;
		[SerializeField] public RectTransform bg2;
		[SerializeField] public RectTransform UI_city;
		[SerializeField] public Button btnStart;
		[SerializeField] public Button btnHaiyangguan;
		[SerializeField] public Button btnWash;
		[SerializeField] public Button btnSetting;
		[SerializeField] public RectTransform UI_sea;
		[SerializeField] public Button btnUp;
		[SerializeField] public Button btnDown;
		[SerializeField] public Button btnBack;
		[SerializeField] public Slider xuliSlider;
		[SerializeField] public Button btnBag;
		[SerializeField] public Transform paopao2;
		[SerializeField] public Transform paopao1;
		[SerializeField] public Transform paopao3;

		/// <summary>
		/// Nulls every serialized reference and the data object. Going through the mData setter
		/// also clears the base mUIData.
		/// </summary>
		protected override void ClearUIComponents()
		{
			bg = null;
			cloud2 = null;
			cloud3 = null;
			cloud1 = null;
			shadowInit = null;
			fishGroupInit = null;
			Aquatic = null;
			shadow1 = null;
			fishGroup1 = null;
			Aquatic2 = null;
			shadow2 = null;
			fishGroup2 = null;
			role = null;
			weapon = null;
			weapon2 = null;
			weapon3 = null;
			bg2 = null;
			UI_city = null;
			btnStart = null;
			btnHaiyangguan = null;
			btnWash = null;
			btnSetting = null;
			UI_sea = null;
			btnUp = null;
			btnDown = null;
			btnBack = null;
			xuliSlider = null;
			btnBag = null;
			paopao2 = null;
			paopao1 = null;
			paopao3 = null;
			mData = null;
		}

		public MainData Data => mData;
		
		private MainData mPrivateData = null;

		private GameModel gameModel;

		private MainData mData
		{
			// Lazily creates a MainData on first read, so Data yields an object even after the
			// setter was given null.
			get { return mPrivateData ?? (mPrivateData = new MainData()); }
			set
			{
				mUIData = value;
				mPrivateData = value;
			}
		}
		
		#endregion
		

		/// <summary>
		/// Resting local Y of the two aquatic layers. StartDiving raises each by 389 (-3177 to
		/// -2788, -5955 to -5566), the same offset it gives bg and bg2 (0 to 389).
		/// </summary>
		private float aquaticY1 = -3177f;
		private float aquaticY2 = -5955f;

		/// <summary>
		/// Number of the bubble being drained, "o5" down to "o1". StartDiving resets it to 5.
		/// </summary>
		private int o2Count = 5;

		/// <summary>
		/// UseO2 ticks left before the current bubble bursts. The bubble takes three slot-image
		/// steps, and the fourth tick bursts it.
		/// </summary>
		private int o2SingleCount = 4;

		/// <summary>
		/// Current weapon, kept in 1..3 by the bag button.
		/// </summary>
		private int weaponId = 1;

		private const float tall = 3240;

		[SerializeField] private GameObject shadowPrefab;
		[SerializeField] private GameObject fish1;
		[SerializeField] private GameObject fish2;
		[SerializeField] private GameObject fish3;
		[SerializeField] private GameObject fish4;
		[SerializeField] private GameObject fish5;
		private Button nowFish;
		private bool isShooting = false;
		private string fishDragonName;
		/// <summary>
		/// The single in-flight projectile of weapon 1 or 2. ZiDanListener or DestroyZidan destroys
		/// it.
		/// </summary>
		private GameObject zidan;
		/// <summary>
		/// Latest target point. Jiatelin reads it on every tick, so Turn moving it while weapon 3
		/// fires redirects later bullets.
		/// </summary>
		private Vector3 clickPoint;
		/// <summary>
		/// The bubble whose "baozha" animation is playing, so BaoZhaEnd knows which object to hide.
		/// </summary>
		private UnityArmatureComponent nowO2;
		/// <summary>
		/// Builds shadows, fish and treasures, then starts the cloud and bubble loops before wiring
		/// the buttons. The bubble delays 2, 4 and 6 stagger the three bubbles' cycles.
		/// </summary>
		protected override void OnInit(IUIData uiData = null)
		{
			mData = uiData as MainData ?? new MainData();
			gameModel = this.GetModel<GameModel>();
			InitPrefab();
			InitCloud();
			DoPaoPao(paopao1.gameObject,2);
			DoPaoPao(paopao2.gameObject,4);
			DoPaoPao(paopao3.gameObject,6);
			
			btnStart.onClick.AddListener(StartDiving);
			btnBack.onClick.AddListener(BackToBoat);
			btnWash.onClick.AddListener(() =>
			{
				WindowManager.Instance.OpenUI<UI_Wash>();
			});
			btnHaiyangguan.onClick.AddListener(() =>
			{
				WindowManager.Instance.OpenUI<UI_Guan>();
			});
			btnSetting.onClick.AddListener(() =>
			{
				WindowManager.Instance.OpenUI<UI_Setting>();
			});
			btnBag.onClick.AddListener(() =>
			{
				// A second Shoot stops weapon 3's repeating fire, so it does not go on from the
				// hidden weapon.
				if (weaponId == 3 && isShooting)
				{
					Shoot(clickPoint, 0);
				}
				// Picks the object of the weapon in use before weaponId moves on.
				var weaponObj = weapon.gameObject;
				if (weaponId == 2)
				{
					weaponObj = weapon2.gameObject;
				} else if (weaponId == 3)
				{
					weaponObj = weapon3.gameObject;
				}
				// Cycles 1 to 2 to 3 and back to 1.
				weaponId++;
				if (weaponId > 3)
				{
					weaponId = 1;
				}
				// Visibility only swaps when the old weapon was showing, as during a dive.
				// Otherwise only the id changes, and StartDiving later shows the matching weapon.
				if (weaponObj.activeSelf)
				{
					weaponObj.SetActive(false);
					var nextWeaponObj = weapon.gameObject;
					if (weaponId == 2)
					{
						nextWeaponObj = weapon2.gameObject;
					} else if (weaponId == 3)
					{
						nextWeaponObj = weapon3.gameObject;
					}
					nextWeaponObj.SetActive(true);
				}
			});
		}

		/// <summary>
		/// Each cycle tweens to a scale of 80 plus NextInt(40) over delay seconds, then plays
		/// "daiji" once. A 5.93 s tween to the same scale acts as a wait before recursing, so one
		/// cycle lasts delay + 5.93 s with a fresh scale each time.
		/// </summary>
		private void DoPaoPao(GameObject obj,int delay)
		{
			var scale = Singleton<RandomManager>.Instance.NextInt(40) + 80;
			obj.transform.DOScale(scale, delay).OnComplete(() =>
			{
				obj.GetComponent<UnityArmatureComponent>().animation.Play("daiji",1);
				obj.transform.DOScale(scale, 5.93f).OnComplete(() =>
				{
					DoPaoPao(obj,delay);
				});
			});
		}

		private void InitCloud()
		{
			DoCloud(cloud1,1100,-1200,30);
			DoCloud(cloud2,-1400,1400,50);
			DoCloud(cloud3,-1562,1562,80);
		}

		/// <summary>
		/// The zero-length tween snaps the cloud to from, then it drifts to to over duration and
		/// recurses. cloud1 runs 1100 to -1200 in 30 s, and the others run the opposite way in 50 s
		/// and 80 s.
		/// </summary>
		private void DoCloud(Image image,int from,int to,float duration)
		{
			image.transform.DOLocalMoveX(from, 0);
			image.transform.DOLocalMoveX(to, duration).OnComplete(()=>
			{
				DoCloud(image,from,to,duration);
			});
		}

		/// <summary>
		/// Aims without firing. For weapon 3 it starts firing when idle and returns early, and
		/// while firing it only stores the new target and then re-aims.
		/// </summary>
		public void Turn(Vector3 clickPoint,float xuli)
		{
			if (weaponId == 3)
			{
				if (!isShooting)
				{
					Shoot(clickPoint,xuli);
					return;
				}
				else
				{
					this.clickPoint = clickPoint;
				}
			}
			int direction = 0;
			// The role faces the click through its X scale: -100 when the click is right of the
			// role, 100 otherwise.
			if (role.position.x < clickPoint.x)
			{
				role.Find("role").DOScaleX(-100,0);
				direction = 1000;
			}
			else
			{
				role.Find("role").DOScaleX(100,0);
				direction = -1000;
			}
			var weaponObj = weapon.gameObject;
			if (weaponId == 2)
			{
				weaponObj = weapon2.gameObject;
			} else if (weaponId == 3)
			{
				weaponObj = weapon3.gameObject;
			}
			var pos2 = weaponObj.transform.position;
			var vo1 = new Vector3(direction,pos2.y,pos2.z) - pos2;
			var vo2 = clickPoint - pos2;
			var angle = Vector2.Angle(vo1, vo2);
			// Example: weapon at (0,0), click at (100,100), direction 1000 gives vo1 (1000,0) and
			// an angle of 45, which becomes -45 because the click is above.
			if (clickPoint.y > pos2.y)
			{
				angle *= -1;
			}
			weaponObj.transform.localEulerAngles = new Vector3(0,0,angle);
			// The charge slider appears only above 0.2, so a light press hides it.
			if (xuli > 0.2f)
			{
				xuliSlider.gameObject.SetActive(true);
				xuliSlider.value = xuli;
			}
			else
			{
				xuliSlider.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// isShooting works as a lock for weapons 1 and 2, so calls during a flight are ignored.
		/// For weapon 3 it is a toggle, and a second call stops the repeating fire, hides the
		/// effect and frees the flag.
		/// </summary>
		public void Shoot(Vector3 clickPoint,float xuli)
		{
			if (isShooting)
			{
				if (weaponId == 3)
				{
					CancelInvoke("Jiatelin");
					weapon3.transform.Find("effect").gameObject.SetActive(false);
					isShooting = false;
				}
				return;
			}

			// The flag is set before any tween starts, so input arriving mid-shot hits the early
			// return above.
			isShooting = true;
			xuliSlider.gameObject.SetActive(false);
			int direction = 0;
			if (role.position.x < clickPoint.x)
			{
				role.Find("role").DOScaleX(-100,0);
				direction = 1000;
			}
			else
			{
				role.Find("role").DOScaleX(100,0);
				direction = -1000;
			}

			var weaponObj = weapon.gameObject;
			if (weaponId == 2)
			{
				weaponObj = weapon2.gameObject;
			} else if (weaponId == 3)
			{
				weaponObj = weapon3.gameObject;
			}
			
			var pos2 = weaponObj.transform.position;
			var vo1 = new Vector3(direction,pos2.y,pos2.z) - pos2;
			var vo2 = clickPoint - pos2;
			var angle = Vector2.Angle(vo1, vo2);
			if (clickPoint.y > pos2.y)
			{
				angle *= -1;
			}
			weaponObj.transform.localEulerAngles = new Vector3(0,0,angle);
			
			
			var dragon = role.transform.Find("role").gameObject.GetComponent<UnityArmatureComponent>();
			dragon.animation.Play("sheji",1);
			// ShootEndListener removes itself when "sheji" ends, so listeners don't pile up over
			// repeated shots.
			dragon.AddEventListener(EventObject.COMPLETE, ShootEndListener);
			
			if (weaponId == 1)
			{
				// Clones the hidden template under role, keeping world position, and then places
				// it exactly on the template. Its scale grows with charge: xuli 0.5 gives 50 + 10
				// = 60.
				zidan = Instantiate(weaponObj.transform.Find("zidan").gameObject,role.transform,true);
				zidan.SetActive(true);
				zidan.transform.position = weaponObj.transform.Find("zidan").gameObject.transform.position;
				zidan.transform.DOScale(50 + xuli * 20,0);
				var zidanDragon = zidan.GetComponent<UnityArmatureComponent>();
				zidanDragon.animation.Play("daiji");
				// After a 0.2 s flight it plays "bu" once. ZiDanListener then destroys it and
				// frees isShooting.
				zidan.transform.DOMove(clickPoint,0.2f).OnComplete(() =>
				{
					zidanDragon.animation.Play("bu",1);
					zidanDragon.AddEventListener(EventObject.COMPLETE, ZiDanListener);
				});
			}else if (weaponId == 2)
			{
				zidan = Instantiate(weaponObj.transform.Find("zidan2").gameObject,role.transform,true);
				zidan.SetActive(true);
				zidan.transform.position = weaponObj.transform.Find("zidan2").gameObject.transform.position;
				zidan.transform.DOScale(1,0);
				// The clone is mirrored when the target lies right of the role, matching the
				// role's flip.
				if (role.position.x < clickPoint.x)
				{
					zidan.transform.DOScaleX(-1,0);
				}
				zidan.transform.DOMove(clickPoint,0.2f).OnComplete(() =>
				{
					var effect = zidan.transform.Find("effect").gameObject;
					effect.SetActive(true);
					var effectDragon = effect.GetComponent<UnityArmatureComponent>();
					effectDragon.animation.Play("jizhong_1",1);
					// The closure reads the zidan field when the hit effect ends, then destroys it
					// and frees isShooting.
					effectDragon.AddEventListener(EventObject.COMPLETE, (type, eventObject) =>
					{
						Destroy(zidan);
						isShooting = false;
					});
				});
			}else if (weaponId == 3)
			{
				this.clickPoint = clickPoint;
				var effect = weapon3.transform.Find("effect").gameObject;
				effect.SetActive(true);
				effect.GetComponent<UnityArmatureComponent>().animation.Play("kaishi");
				// Invoked by name, so the first bullet leaves after 0.2 s and one follows every
				// 0.2 s until Shoot calls CancelInvoke("Jiatelin").
				InvokeRepeating("Jiatelin",0.2f,0.2f);
			}
		}

		/// <summary>
		/// Each tick spawns a bullet in a local variable, so several can be in flight at once
		/// without touching zidan or isShooting. The zidan1 flag alternates the "zidan1" and
		/// "zidan2" templates.
		/// </summary>
		public void Jiatelin()
		{
			GameObject zidanJ;
			if (zidan1)
			{
				zidanJ = Instantiate(weapon3.transform.Find("zidan1").gameObject,role.transform,true);
				zidanJ.SetActive(true);
				zidanJ.transform.position = weapon3.transform.Find("zidan1").gameObject.transform.position;
				zidanJ.transform.DOScale(1,0);
			}
			else
			{
				zidanJ = Instantiate(weapon3.transform.Find("zidan2").gameObject,role.transform,true);
				zidanJ.SetActive(true);
				zidanJ.transform.position = weapon3.transform.Find("zidan2").gameObject.transform.position;
				zidanJ.transform.DOScale(1,0);
			}
			if (role.position.x < clickPoint.x)
			{
				zidanJ.transform.DOScaleX(-1,0);
			}
			zidan1 = !zidan1;
			// The target is read now, so each bullet keeps the point current at its launch even if
			// clickPoint changes mid-flight.
			zidanJ.transform.DOMove(clickPoint,0.2f).OnComplete(() =>
			{
				var effect = zidanJ.transform.Find("effect").gameObject;
				effect.SetActive(true);
					var effectDragon = effect.GetComponent<UnityArmatureComponent>();
					effectDragon.animation.Play("jizhong_1",1);
					effectDragon.AddEventListener(EventObject.COMPLETE, (type, eventObject) =>
					{
						Destroy(zidanJ);
					});
			});
		}
		
		/// <summary>
		/// Returns the role to the looping "daiji" after "sheji" ends and detaches itself.
		/// </summary>
		private void ShootEndListener(string type, EventObject eventobject)
		{
			var dragon = role.transform.Find("role").gameObject.GetComponent<UnityArmatureComponent>();
			dragon.RemoveEventListener(EventObject.COMPLETE, ShootEndListener);
			dragon.animation.Play("daiji",-1);
		}

		/// <summary>
		/// Runs when "bu" ends: detaches, hides and destroys the projectile, clears the field and
		/// unlocks shooting.
		/// </summary>
		private void ZiDanListener(string type, EventObject eventobject)
		{
			var zidanDragon = zidan.GetComponent<UnityArmatureComponent>();
			zidanDragon.RemoveEventListener(EventObject.COMPLETE, ZiDanListener);
			zidan.SetActive(false);
			Destroy(zidan);
			zidan = null;
			isShooting = false;
		}

		/// <summary>
		/// Stops the oxygen drain first, so no more bubbles burst on the boat, as well as weapon 3's
		/// fire and the drain that the bubbles' appear animation would still start. The layers then
		/// go back to their resting Y values and the role climbs back before the city UI returns.
		/// </summary>
		private void BackToBoat()
		{
			CancelInvoke("UseO2");
			if (weaponId == 3 && isShooting)
			{
				Shoot(clickPoint, 0);
			}
			// O2Complete is only attached to "o5". Removing it here stops a later "chuxian"
			// completion from restarting the drain.
			role.Find("o2/o5").GetComponent<UnityArmatureComponent>().RemoveEventListener(EventObject.COMPLETE, O2Complete);
			UI_sea.gameObject.SetActive(false);
			bg.gameObject.transform.DOLocalMoveY(0,0.5f).SetEase(Ease.Linear);
			Aquatic.gameObject.transform.DOLocalMoveY(aquaticY1,0.5f).SetEase(Ease.Linear);
			Aquatic2.gameObject.transform.DOLocalMoveY(aquaticY2,0.5f).SetEase(Ease.Linear);
			bg2.gameObject.transform.DOLocalMoveY(0,0.5f).SetEase(Ease.Linear).OnComplete(() =>
			{
				
			});
			// The role first drops to (0,-300). Weapon and bubbles are hidden, and only after its
			// 2 s rise to Y 100 does the city UI return.
			role.gameObject.transform.DOLocalMove(new Vector3(0, -300), 0.5f).OnComplete(() =>
			{
				var weaponObj = weapon.gameObject;
				if (weaponId == 2)
				{
					weaponObj = weapon2.gameObject;
				}else if (weaponId == 3)
				{
					weaponObj = weapon3.gameObject;
				}
				weaponObj.gameObject.SetActive(false);
				role.Find("o2").gameObject.SetActive(false);
				role.gameObject.transform.DOLocalMoveY(100,2f).OnComplete(() =>
				{
					UI_city.gameObject.SetActive(true);
				});
			});
		}

		/// <summary>
		/// DivingController.Init runs first, then the aquatic layers snap to rest. The role moves
		/// in three steps of 0.5 s, 0.5 s and 1 s.
		/// </summary>
		private void StartDiving()
		{
			GetComponent<DivingController>().Init();
			UI_city.gameObject.SetActive(false);
			Aquatic.gameObject.transform.DOLocalMoveY(aquaticY1,0);
			Aquatic2.gameObject.transform.DOLocalMoveY(aquaticY2,0);
			role.gameObject.transform.DOLocalMove(new Vector3(-200, 250), 0.5f).OnComplete(() =>
			{
				role.gameObject.transform.DOLocalMove(new Vector3(-200, -120), 0.5f).OnComplete(() =>
				{
					role.gameObject.transform.DOLocalMove(new Vector3(0, -200), 1f).OnComplete(() =>
					{
						var weaponObj = weapon.gameObject;
						if (weaponId == 2)
						{
							weaponObj = weapon2.gameObject;
						}else if (weaponId == 3)
						{
							weaponObj = weapon3.gameObject;
						}
						weaponObj.gameObject.SetActive(true);
						
						// The weapon and bubbles appear only after the role's last step. Each
						// bubble resets slot "pao_1" to image 0 and plays "chuxian" once.
						var o2 = role.transform.Find("o2").gameObject;
						o2.SetActive(true);
						for (int i = 1; i < 6; i++)
						{
							var obj = o2.transform.Find("o" + i).gameObject;
							obj.SetActive(true);
							var bubble = obj.GetComponent<UnityArmatureComponent>();
							bubble.armature.GetSlot("pao_1").displayIndex = 0;
							bubble.animation.Play("chuxian",1);
							if (i == 5)
							{
								// The listener goes only on "o5", so the drain starts once per
								// dive after its appear animation.
								bubble.AddEventListener(EventObject.COMPLETE, O2Complete);
							}

							// These counters are reset on every pass, leaving 5 and 4 for the new
							// drain.
							o2Count = 5;
							o2SingleCount = 4;
						}
					});

					// The layers start rising alongside the role's 1 s final step. UI_sea appears
					// after 0.5 s, before the role arrives.
					bg.gameObject.transform.DOLocalMoveY(389f, 0.5f).SetEase(Ease.Linear);
					Aquatic.gameObject.transform.DOLocalMoveY(-2788f, 0.5f).SetEase(Ease.Linear);
					Aquatic2.gameObject.transform.DOLocalMoveY(-5566f, 0.5f).SetEase(Ease.Linear);
					bg2.gameObject.transform.DOLocalMoveY(389f, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
					{
						UI_sea.gameObject.SetActive(true);
					});
				});
			});
		}

		/// <summary>
		/// Switches all five bubbles to a looping "daiji" and detaches from "o5" so this runs once.
		/// Then UseO2 is scheduled every 5 s, starting after 5 s.
		/// </summary>
		private void O2Complete(string type, EventObject eventobject)
		{
			var o2 = role.transform.Find("o2").gameObject;
			o2.SetActive(true);
			for (int i = 1; i < 6; i++)
			{
				var obj = o2.transform.Find("o" + i).gameObject;
				obj.SetActive(true);
				var bubble = obj.GetComponent<UnityArmatureComponent>();
				if (i == 5)
				{
					bubble.RemoveEventListener(EventObject.COMPLETE,O2Complete);
				}

				bubble.animation.Play("daiji",-1);
			}
			InvokeRepeating("UseO2",5,5);
		}

		/// <summary>
		/// Trace from 4: three ticks lower o2SingleCount to 1 and advance the "pao_1" image to 3,
		/// and the fourth bursts the bubble and resets to 4. Each bubble lasts 20 s, and after the
		/// fifth burst o2Count is 0 and the timer stops.
		/// </summary>
		private void UseO2()
		{
			var o2 = role.transform.Find("o2").gameObject;
			if (o2SingleCount > 1)
			{
				o2SingleCount--;
				var objO = o2.transform.Find("o" + o2Count).gameObject;
				var bubble = objO.GetComponent<UnityArmatureComponent>();
				bubble.armature.GetSlot("pao_1").displayIndex += 1;
			}
			else
			{
				o2SingleCount = 4;
				var objO = o2.transform.Find("o" + o2Count).gameObject;
				var bubble = objO.GetComponent<UnityArmatureComponent>();
				bubble.animation.Play("baozha",1);
				o2Count--;
				nowO2 = bubble;
				bubble.AddEventListener(EventObject.COMPLETE, BaoZhaEnd);
				if (o2Count <= 0)
				{
					CancelInvoke("UseO2");
				}
			}
		}

		/// <summary>
		/// Hides the burst bubble once "baozha" ends and detaches itself.
		/// </summary>
		private void BaoZhaEnd(string type, EventObject eventobject)
		{
			nowO2.RemoveEventListener(EventObject.COMPLETE,BaoZhaEnd);
			nowO2.gameObject.SetActive(false);
		}

		protected override void OnOpen(IUIData uiData = null)
		{
		}
		
		protected override void OnShow()
		{
		}

		protected override void OnHide()
		{
		}

		/// <summary>
		/// Only gameModel is released here.
		/// </summary>
		protected override void OnClose()
		{
			gameModel = null;
		}

		/// <summary>
		/// Chooses Jiatelin's next template and flips after each bullet.
		/// </summary>
		private bool zidan1 = true;
		
		/// <summary>
		/// Each shadow clone is reparented to its holder, then given scale 1 and local origin. Fish
		/// x alternates sides: i = 0..3 gives 2200, -2300, 2400, -2500.
		/// </summary>
		private void InitPrefab()
		{
			var obj = Instantiate(shadowPrefab);
			obj.SetActive(true);
			obj.transform.parent = shadow1.transform;
			obj.transform.DOScale(1,0);
			obj.transform.DOLocalMove(new Vector3(0, 0), 0);
			
			var obj2 = Instantiate(shadowPrefab);
			obj2.SetActive(true);
			obj2.transform.parent = shadow2.transform;
			obj2.transform.DOScale(1,0);
			obj2.transform.DOLocalMove(new Vector3(0, 0), 0);

			for (int i = 0; i < 4; i++)
			{
				// The y values run 1000, 600, 200, -200.
				InitFish3(fishGroupInit.gameObject,i %2 == 0? 2200 + i * 100 : -2200 - i * 100,1000 - i* 400);
			}

			for (int i = 0; i < 6; i++)
			{
				InitFish2(fishGroup1.gameObject,i %2 == 0? 2200 + i * 100 : -2200 - i * 100,1100 - i* 200);
			}

			for (int i = 0; i < 4; i++)
			{
				InitFish1(fishGroup2.gameObject,i %2 == 0? 2200 + i * 100 : -2200 - i * 100,1100- i* 300);
			}
			
			var bao = Aquatic.transform.Find("bao").gameObject;
			// All five treasures are hidden, then one picked by NextInt(5) + 1 is shown. The same
			// is done for the second layer.
			for (int i = 1; i < 6; i++)
			{
				bao.transform.Find("bao" + i).gameObject.SetActive(false);
			}
			var index = Singleton<RandomManager>.Instance.NextInt(5) + 1;
			Debug.Log("显示宝藏" + index);
			bao.transform.Find("bao" + index).gameObject.SetActive(true);
			
			var bao2 = Aquatic2.transform.Find("bao").gameObject;
			for (int i = 1; i < 6; i++)
			{
				bao2.transform.Find("bao" + i).gameObject.SetActive(false);
			}
			var index2 = Singleton<RandomManager>.Instance.NextInt(5) + 1;
			Debug.Log("2显示宝藏" + index2);
			bao2.transform.Find("bao" + index2).gameObject.SetActive(true);

			var obj3 = Instantiate(shadowPrefab);
			obj3.SetActive(true);
			obj3.transform.parent = shadowInit.transform;
			obj3.transform.DOScale(1, 0);
			obj3.transform.DOLocalMove(new Vector3(0, 0), 0);
		}

		/// <summary>
		/// Clones the prefab into the group, keeping world position. It then resets scale and local
		/// position and passes the start point to the named child's FishController. InitFish2
		/// through InitFish5 do the same with their own prefabs.
		/// </summary>
		private void InitFish1(GameObject obj,float x,float y)
		{
			var fishObj = Instantiate(fish1, obj.transform, true);
			fishObj.SetActive(true);
			fishObj.transform.DOScale(1, 0);
			fishObj.transform.DOLocalMove(new Vector3(0,0), 0);
			fishObj.transform.Find("fish1").GetComponent<FishController>().Init(x,y);
		}
		
		private void InitFish2(GameObject obj,float x,float y)
		{
			var fishObj = Instantiate(fish2, obj.transform, true);
			fishObj.SetActive(true);
			fishObj.transform.DOScale(1, 0);
			fishObj.transform.DOLocalMove(new Vector3(0,0), 0);
			fishObj.transform.Find("fish2").GetComponent<FishController>().Init(x,y);
		}
		
		private void InitFish3(GameObject obj,float x,float y)
		{
			var fishObj = Instantiate(fish3, obj.transform, true);
			fishObj.SetActive(true);
			fishObj.transform.DOScale(1, 0);
			fishObj.transform.DOLocalMove(new Vector3(0,0), 0);
			fishObj.transform.Find("fish3").GetComponent<FishController>().Init(x,y);
		}
		
		private void InitFish4(GameObject obj,float x,float y)
		{
			var fishObj = Instantiate(fish4, obj.transform, true);
			fishObj.SetActive(true);
			fishObj.transform.DOScale(1, 0);
			fishObj.transform.DOLocalMove(new Vector3(0,0), 0);
			fishObj.transform.Find("fish4").GetComponent<FishController>().Init(x,y);
		}		
		private void InitFish5(GameObject obj,float x,float y)
		{
			var fishObj = Instantiate(fish5, obj.transform, true);
			fishObj.SetActive(true);
			fishObj.transform.DOScale(1, 0);
			fishObj.transform.DOLocalMove(new Vector3(0,0), 0);
			fishObj.transform.Find("fish5").GetComponent<FishController>().Init(x,y);
		}

		/// <summary>
		/// Ties this controller to GameArchitecture.Interface, so GetModel in OnInit reads from
		/// there.
		/// </summary>
		public IArchitecture GetArchitecture()
		{
			return GameArchitecture.Interface;
		}

		/// <summary>
		/// Same release as ZiDanListener for public callers. It dereferences zidan, so a weapon-1
		/// projectile must exist.
		/// </summary>
		public void DestroyZidan()
		{
			var zidanDragon = zidan.GetComponent<UnityArmatureComponent>();
			zidanDragon.RemoveEventListener(EventObject.COMPLETE, ZiDanListener);
			zidan.SetActive(false);
			Destroy(zidan);
			zidan = null;
			isShooting = false;
		}

		/// <summary>
		/// Type 1 selects Aquatic and fishGroup1, and any other value selects Aquatic2 and
		/// fishGroup2. The treasure is rerolled and the group's fish rebuilt.
		/// </summary>
		public void ChangeFish(int type,float depth)
		{
			var bao = type == 1 ? Aquatic.transform.Find("bao").gameObject : Aquatic2.transform.Find("bao").gameObject;
			for (int i = 1; i < 6; i++)
			{
				bao.transform.Find("bao" + i).gameObject.SetActive(false);
			}
			var index = Singleton<RandomManager>.Instance.NextInt(5) + 1;
			Debug.Log("3显示宝藏" + index);
			bao.transform.Find("bao" + index).gameObject.SetActive(true);
			
			var fishGroup = type == 1 ? fishGroup1.gameObject : fishGroup2.gameObject;
			fishGroup.DestroyChildren();
			// Depth bands: under 20 four fish3, under 40 six fish2, under 60 four fish1, under 80
			// one fish4, otherwise one fish5. For example, depth 45 gives four fish1 at y 1100,
			// 800, 500, 200.
			if (depth < 20)
			{
				for (int i = 0; i < 4; i++)
				{
					InitFish3(fishGroup,i %2 == 0? 2200 + i * 100 : -2200 - i * 100,1100- i* 500);
				}
			}else if (depth < 40)
			{
				for (int i = 0; i < 6; i++)
				{
					InitFish2(fishGroup,i %2 == 0? 2200 + i * 100 : -2200 - i * 100,1100 - i* 200);
				}
			}else if (depth < 60)
			{
				for (int i = 0; i < 4; i++)
				{
					InitFish1(fishGroup,i %2 == 0? 2200 + i * 100 : -2200 - i * 100,1100- i* 300);
				}
			}else if (depth < 80)
			{
				InitFish4(fishGroup,-1100,0);
			}
			else
			{
				InitFish5(fishGroup,2500,0);
			}
		}

		/// <summary>
		/// World position of the bag button.
		/// </summary>
		public Vector3 getBtnPos()
		{
			return btnBag.transform.position;
		}
	}
}
