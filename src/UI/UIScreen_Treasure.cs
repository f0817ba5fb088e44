/*
 * Hosts the treasure screen: it shows one of four dialogs, keeps the hammer counts current and
 * plays the shared character animations that the dialogs request through SetAnimation. On show it
 * opens the result dialog in second-try mode if the cached user info holds pending bonus items,
 * and otherwise the main dialog. Server gamble events open the result dialog over the normal or
 * advanced dialog, dimming that dialog instead of hiding it. The confirm event and ShowNormal or
 * ShowAdvanced hide everything and bring the tier dialog back at full alpha.
 */
using UnityEngine;
using NetCommon;

namespace UI
{
    public class UIScreen_Treasure : UIScreenBase
    {
        [SerializeField]
        private UILabel _Label_NormalHammer;
        [SerializeField]
        private UILabel _Label_AdvancedHammer;
        [SerializeField]
        private Animator _Character;
        /// <summary>
        /// One clip set per treasure tier. The result dialog picks a set by the treasure setting's
        /// type and passes one of its clips to SetAnimation.
        /// </summary>
        [SerializeField]
        public AnimationName _Normal;
        [SerializeField]
        public AnimationName _Advanced;
        
        /// <summary>
        /// Inspector-editable set of character clips for one tier, covering idle, the first and
        /// second gamble actions, and the second gamble failure.
        /// </summary>
        [System.Serializable]
        public class AnimationName
        {
            public AnimationClip Idle1;
            public AnimationClip Idle2;
            public AnimationClip Action1;
            public AnimationClip Action2;
            public AnimationClip Succuess2;
            public AnimationClip Fail2;
        }
        
        /// <summary>
        /// Each is set in its ShowDlg callback and stays null until that dialog is first shown;
        /// HideAll and the gamble handlers skip null entries.
        /// </summary>
        private UIDialog_Treasure_Main _UIDialog_Treasure_Main;
        private UIDialog_Treasure_Advanced _UIDialog_Treasure_Advanced;
        private UIDialog_Treasure_Normal _UIDialog_Treasure_Normal;
        private UIDialog_Treasure_Result _UIDialog_Treasure_Result;
        

        /// <summary>
        /// Only the clip's name reaches the Animator, so each clip must match a state name in the
        /// character's controller.
        /// </summary>
        public void SetAnimation( AnimationClip clip )
        {
            _Character.Play( clip.name );
        }
        
        /// <summary>
        /// Returns early when no user info is cached, which also skips UpdateHammer, since that
        /// reads from it. A null or empty bonus list counts as no second try.
        /// </summary>
        protected override void OnShowUI()
        {
            if( null  == NetDataContainer.UserInfo )
            {
                return;
            }
            bool havesSecondTry = NetDataContainer.UserInfo.Treasure_Info.TreasureBonusList_Item != null && NetDataContainer.UserInfo.Treasure_Info.TreasureBonusList_Item.Count > 0;
            if( havesSecondTry )
            {
                ShowSecondTry();
            }
            else
            {
                ShowMain();
            }
            UpdateHammer();
        }

        /// <summary>
        /// N0 adds group separators and drops decimals, so 12345 becomes 12,345 under a culture
        /// that uses commas.
        /// </summary>
        public void UpdateHammer()
        {
            _Label_NormalHammer.text = NetDataContainer.UserInfo.NormalHammer.ToString( "N0" );
            _Label_AdvancedHammer.text = NetDataContainer.UserInfo.AdvancedHammer.ToString( "N0" );
        }
        
        /// <summary>
        /// Each Show method hides every cached dialog before opening its own, so only one is
        /// visible. The callback caches the instance and calls Init so the dialog's buttons can
        /// reach this screen.
        /// </summary>
        public void ShowMain()
        {
            HideAll();
            
            this.ShowDlg<UIDialog_Treasure_Main>("UIDialog_Treasure_Main", false, delegate ( UIDialog_Treasure_Main dlg )
            {
                _UIDialog_Treasure_Main = dlg as UIDialog_Treasure_Main; 
                dlg.Init( this );
            });    
        }
        
        public void ShowAdvanced()
        {
            HideAll();
            this.ShowDlg<UIDialog_Treasure_Advanced>("UIDialog_Treasure_Advanced", false, delegate (UIDialog_Treasure_Advanced dlg)
            {
                _UIDialog_Treasure_Advanced = dlg as UIDialog_Treasure_Advanced;
                // Alpha is reset to 1 because the gamble handlers may have dimmed this dialog
                // while a result was on top.
                _UIDialog_Treasure_Advanced.GetComponent<UIPanel>().alpha = 1f;
                dlg.Init(this);
            });
        }
        
        public void ShowNormal()
        {
            HideAll();
            this.ShowDlg<UIDialog_Treasure_Normal>("UIDialog_Treasure_Normal", false, delegate (UIDialog_Treasure_Normal dlg)
            {
                _UIDialog_Treasure_Normal = dlg as UIDialog_Treasure_Normal;
                _UIDialog_Treasure_Normal.GetComponent<UIPanel>().alpha = 1f;
                dlg.Init(this);
            });
        }
        
        /// <summary>
        /// Init must come before SetSecondTry, which calls back into this screen through the parent
        /// reference.
        /// </summary>
        public void ShowSecondTry()
        {
            HideAll();
            this.ShowDlg<UIDialog_Treasure_Result>("UIDialog_Treasure_Result", false, delegate (UIDialog_Treasure_Result dlg)
            {
                _UIDialog_Treasure_Result = dlg as UIDialog_Treasure_Result;
                dlg.Init(this);
                dlg.SetSecondTry();
            });
        }

        #region contents updater interface
	    protected override void OnAddContentsUpdater()
	    {
            UIContentsUpdater.Add(Contents_TreasureChest.Event.Treasure_FirstGamble, gameObject, OnEvent_Treasure_FirstGamble);
            UIContentsUpdater.Add(Contents_TreasureChest.Event.Treasure_SecondGamble, gameObject, OnEvent_Treasure_SecondGamble);
		    UIContentsUpdater.Add(Contents_TreasureChest.Event.Treasure_FirstConfirm, gameObject, OnEvent_Treasure_FirstConfirm);
	    }
        
	    protected override void OnRemoveContentsUpdater()
	    {
            UIContentsUpdater.Remove(gameObject);
	    }
        
        /// <summary>
        /// Unlike the Show methods this skips HideAll, so the tier dialog stays visible at half
        /// alpha behind the result. args[0] carries the first gamble response.
        /// </summary>
        public void OnEvent_Treasure_FirstGamble( params object[] args )
        {
            if( null != _UIDialog_Treasure_Normal )
            {
                _UIDialog_Treasure_Normal.GetComponent<UIPanel>().alpha = 0.5f;
            }
            if( null != _UIDialog_Treasure_Advanced )
            {
                _UIDialog_Treasure_Advanced.GetComponent<UIPanel>().alpha = 0.5f;
            }
            
            NetCommon.S2C_Treasure_FirstGamble res = args[ 0 ] as NetCommon.S2C_Treasure_FirstGamble;
            
            this.ShowDlg<UIDialog_Treasure_Result>("UIDialog_Treasure_Result", false, delegate (UIDialog_Treasure_Result dlg)
            {
                _UIDialog_Treasure_Result = dlg as UIDialog_Treasure_Result;
                dlg.Init(this);
                dlg.SetSucces1( res );
            });
            // Refreshed after each server response so the labels follow the cached counts.
            UpdateHammer();
        }


        /// <summary>
        /// Dims the tier dialog further, to 0.2. It routes to a win when the response carries at
        /// least one reward item, and to a loss when the list is null or empty.
        /// </summary>
        public void OnEvent_Treasure_SecondGamble(params object[] args)
        {
            if( null != _UIDialog_Treasure_Normal )
            {
                _UIDialog_Treasure_Normal.GetComponent<UIPanel>().alpha = 0.2f;
            }
            if( null != _UIDialog_Treasure_Advanced )
            {
                _UIDialog_Treasure_Advanced.GetComponent<UIPanel>().alpha = 0.2f;
            }

            NetCommon.S2C_Treasure_SecondGamble res = args[0] as NetCommon.S2C_Treasure_SecondGamble;
            this.ShowDlg<UIDialog_Treasure_Result>("UIDialog_Treasure_Result", false, delegate (UIDialog_Treasure_Result dlg)
            {
                _UIDialog_Treasure_Result = dlg as UIDialog_Treasure_Result;
                dlg.Init(this);
                if (res.RewardItemList != null && res.RewardItemList.Count > 0)
                {
                    dlg.SetSucces2(res);
                }
                else
                {
                    dlg.SetFail2(res);
                }
            });
            UpdateHammer();
        }
        
        /// <summary>
        /// Leaves the result view: ShowNormal or ShowAdvanced hides every dialog and reopens the
        /// tier that matches the response's treasure ID. The direct cast requires args[0] to be an
        /// S2C_Treasure_FirstConfirm.
        /// </summary>
        public void OnEvent_Treasure_FirstConfirm(params object[] args)
        {
            NetCommon.S2C_Treasure_FirstConfirm res = (NetCommon.S2C_Treasure_FirstConfirm)args[0];
            if (DataDefine.TreasureType.Normal == ExcelData.DataManager.Data_TreasureSetting.Find(res.TreasureID).TreasureType)
            {
                ShowNormal();
            }
            else
            {
                ShowAdvanced();
            }
            UpdateHammer();
        }
        #endregion
        
        /// <summary>
        /// Hides only dialogs that have been shown at least once. References are kept after hiding,
        /// so each later call hides them again.
        /// </summary>
        private void HideAll()
        {
            if( null != _UIDialog_Treasure_Main )
            {
                _UIDialog_Treasure_Main.Hide();
            }
            
            if( null != _UIDialog_Treasure_Advanced )
            {
                _UIDialog_Treasure_Advanced.Hide();
            }
            
            if( null != _UIDialog_Treasure_Normal )
            {
                _UIDialog_Treasure_Normal.Hide();
            }

            if( null != _UIDialog_Treasure_Result )
            {
                _UIDialog_Treasure_Result.Hide();
            }
        }

    }
}
