/*
 * On start, initialises sprites and logs in. On success it loads category tags, selects the craft
 * whose ID is in CratID and opens its detail dialog; the dialog's second callback runs
 * PlayBeforeProcess if set. On login failure, or once all dialogs have closed, the startup craft
 * is removed.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace jp.co.lanvivia.physics.craft
{

	public class StartupManager : MonoBehaviour
	{
		/// <summary>
		/// 起動時に開く制作物のID
		/// </summary>
		static public int CratID;
		
		/// <summary>
		/// 起動時に開く制作物を開くプロセス
		/// </summary>
		static public System.Action PlayBeforeProcess;

		
		void Start ()
		{
			CraftUtility.InitializeSprites();

			CraftConnectManager.Instance.Login((f) => {

				if (f)
				{
					CategoryTagManager.Initialize(() => {
			
						// Category tags are loaded before the craft info is fetched and the dialog
						// opens.
						SceneStraideData.SelectCraftDataInfo = CraftDataManager.GetCraftDataInfo(CratID, true);


						DialogManager.StartDialogCraftDataDetail(0,false, ()=>{
							this.StartCoroutine( WaitCloseDialog() );
						}
						, ()=>{
							if (PlayBeforeProcess != null)
							{
								PlayBeforeProcess();
							}
						});
					});
				}
				else
				{
					CraftUtility.RemoveStartupCraft();
				}
			});
		}

		IEnumerator WaitCloseDialog()
		{
			// Waits until no dialog is open, not only this one, before removing the startup craft.
			yield return new WaitWhile( () => DialogManager.IsOpenDialog() );
			
			CraftUtility.RemoveStartupCraft();
		}
	}
}
