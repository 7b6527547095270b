/*
 * Runs the scene where a selected craft is played. Awake prepares the side and result ads, with
 * the result banner hidden. Start fades in, starts the BGM, cancels thumbnail requests and keeps a
 * connecting dialog up while it waits for the parts master data and then loads the craft. With
 * data, it installs the clear and after-clear callbacks in PhysicsPersonalManager, counts a play
 * and starts physics mode. Without data, it shows a dialog and returns to the main menu. Retry and
 * exit update the play counters and report play data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

namespace jp.co.lanvivia.physics.craft
{
	public class CraftPhysicsManager : MonoBehaviour
	{
		private bool m_IsLoaded = false;

		void Awake()
		{
			// Init runs in Awake, so both layers are created and loaded before Start. The result
			// banner is then hidden until the result panel finishes opening.
			PhysicsAdLayer.Instance.Init();
			ResultAdLayer.Instance.Init();
			ResultAdLayer.Instance.SetAdVisibility(false);
		}

		void OnDisable()
		{
			if (PhysicsAdLayer.Instance != null)
			{
				PhysicsAdLayer.Instance.Dispose();
			}
		}

		IEnumerator Start()
		{
			Application.targetFrameRate = 60;

			FadeManager.StartFadeIn(true);

			SoundManagerScript.Instance.BGMPlay(SoundManagerScript.Instance.m_DefaultBGM[1]);

			ThumbnailManager.CancelAllQueue();

			// Reset before StartWait begins, so the connecting dialog waits for this load rather
			// than an earlier one.
			this.m_IsLoaded = false;

			this.StartCoroutine( this.StartWait() );

			yield return new WaitForSeconds(0.5f);
			
			// マルチスレッド処理のためもらうのも時間がかかる
			yield return new WaitUntil( () => PartsManager.PartsMasterData != null );

			// 制作物データ読込
			SceneStraideData.SelectCraftDataInfo.LoadCraftData( (_isData,_errorCode) => {

				// False sends control to the no-data branch, which only fetches detail data and
				// shows a dialog.
				if( _isData )
				{
					// クリア処理
					PhysicsPersonalManager.ProcessCleared = () =>
					{
						// Invoked through RunProcessCleared. It marks the craft cleared and sends
						// clear=true with the draw count and mass.
						SoundManagerScript.Instance.SEPlay( SoundManagerScript.SE.CLEAR );

						SceneStraideData.SelectCraftDataInfo.SetClearFlag(true);
						
						CraftConnectManager.Instance.SendPlayData(SceneStraideData.SelectCraftDataInfo.CraftID,
						                                          SceneStraideData.SelectCraftDataInfo.UserPlayCount,
						                                          SceneStraideData.SelectCraftDataInfo.UserReplayCount,
						                                          true,
						                                          PhysicsDrawManager.DrawCount,
						                                          PhysicsDrawManager.DrawMass,
						                                          _b => {
							// Counters are reset only when the send reports success, so after a
							// failed send they keep growing and are sent again next time.
							if (_b)
							{
								SceneStraideData.SelectCraftDataInfo.ResetUserPlayCount();
								SceneStraideData.SelectCraftDataInfo.ResetUserReplayCount();
							}
						});
					};

					PhysicsPersonalManager.ProcessAfterCleared =  () =>
					{
						// Side banners are hidden while the post layer is open.
						PhysicsAdLayer.Instance.SetAdVisibility(false);


						// Each flag makes its handler act only once per opening, even if the
						// animation events fire repeatedly.
						bool isOpenAnimation = true;
						bool isCloseAnimation = true;

						System.Action _adCloseAction = () =>
						{
							if (isCloseAnimation)
							{
								isCloseAnimation = false;
								ResultAdLayer.Instance.SetAdVisibility(false);
							}
						};

						System.Action _adOpenAction = () =>
						{
							if (isOpenAnimation)
							{
								isOpenAnimation = false;
								ResultAdLayer.Instance.SetAdVisibility(true);
								// The close handler is subscribed only after the banner has been
								// shown, so the next animation to start (the close) hides it.
								SNSPostLayer.Instance.animationListener.onAnimationStart += _adCloseAction;
							}
						};

						SNSPostLayer.Instance.animationListener.onAnimationFinished += _adOpenAction;

						SNSPostLayer.Instance.Open(() => {
							// Both handlers are detached before leaving, so later animations do
							// not touch the disposed banner.
							SNSPostLayer.Instance.animationListener.onAnimationFinished -= _adOpenAction;
							SNSPostLayer.Instance.animationListener.onAnimationStart -= _adCloseAction;

							ResultAdLayer.Instance.ShowInterstitialAd();
							ResultAdLayer.Instance.Dispose();

							FadeManager.StartFadeOut(() => {
								SceneManager.LoadScene("01_CraftMainMenu");
							});
						});

					};
					
					// 制作物プレイ回数加算
					SceneStraideData.SelectCraftDataInfo.IncrementUserPlayCount();
					
					// 物理開始
					PhysicsPersonalManager.StartPhysicsMode(SceneStraideData.SelectCraftDataInfo.CraftData, () => { this.m_IsLoaded = true; });
				}
				else
				{
					// 対象無し
					SceneStraideData.SelectCraftDataInfo.LoadDetailData((_f) => {

						// Closing the no-data dialog fades out and returns to the main menu.
						SubDialogManager.StartDialogNoCraftData(
							() => {
								FadeManager.StartFadeOut(() => {
									SceneManager.LoadScene("01_CraftMainMenu");
								});
							});
					});

				}
			});
		}

		private IEnumerator StartWait()
		{
			DialogManager.StartConnectting();

			float t = Time.time;

			// The connecting dialog stays for at least 0.5 s, and until the StartPhysicsMode
			// completion callback sets m_IsLoaded.
			yield return new WaitUntil( () => t+0.5f < Time.time && m_IsLoaded );

			DialogManager.ForcedCloseConnecting();
		}

		
		/// <summary>
		/// リトライが押された
		/// </summary>
		public void PushRetry()
		{
			// Retry is ignored while ClearCountListener disallows a reset.
			if( !ClearCountListener.IsEnableReset )	return;
			
			// 制作物再挑戦数+1
			SceneStraideData.SelectCraftDataInfo.IncrementUserReplayCount();
			// 物理をやりなおす
			PhysicsPersonalManager.ResetPhysics();
		}

		/// <summary>
		/// 終了ボタンが押された
		/// </summary>
		public void PushExit()
		{
			// Exit reports a non-clear with -1 for draw count and mass. The fade to the main menu
			// runs whatever the send result, but counters are reset only on success.
			CraftConnectManager.Instance.SendPlayData(SceneStraideData.SelectCraftDataInfo.CraftID,
			                                          SceneStraideData.SelectCraftDataInfo.UserPlayCount,
			                                          SceneStraideData.SelectCraftDataInfo.UserReplayCount,
			                                          false,-1,-1,
			                                          _b => {
				if (_b)
				{
					SceneStraideData.SelectCraftDataInfo.ResetUserPlayCount();
					SceneStraideData.SelectCraftDataInfo.ResetUserReplayCount();
				}
				FadeManager.StartFadeOut( () => { SceneManager.LoadScene("01_CraftMainMenu"); });
			});
		}

		/// <summary>
		/// 開始ボタンが押された
		/// </summary>
		public void PushStart()
		{

		}

		/// <summary>
		/// 情報表示
		/// </summary>
		public void PushInfo()
		{
			DialogManager.StartDialogCraftDataDetail(0,true);
		}
	}
}
