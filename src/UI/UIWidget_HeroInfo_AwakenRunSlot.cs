/*
 * Slot widget for one awaken-rune position on a hero's rune board. InitInfo binds the parent
 * dialog, hero and slot index. UpdateUI then looks up the item in that slot by serial number and
 * either draws it or hides the slot. Drawing picks the grade frame sprite and rotates it by the
 * rune's direction. Taps go to the parent dialog unless locked. SetState plays one animation clip
 * and calls back once the clip's length has elapsed. The bingo flag is only stored here for
 * callers to set and read.
 */
using System.Collections;

using UnityEngine;

using ExcelData;
using NetCommon;

namespace UI
{
    public class UIWidget_HeroInfo_AwakenRunSlot : UIWidgetBase
    {
        /// <summary>
        /// Ordinals index _AnimList in SetState, so the serialized clip array must follow this
        /// order: Idle 0 through SetIdle 4.
        /// </summary>
        public enum SlotAnimState
        {
            Idle,
            Insert,
            Remove,
            SetAction,
            SetIdle,
        }

        [SerializeField]
        AnimationClip[] _AnimList;

        [SerializeField]
        Animator _Animator;

        [SerializeField]
        GameObject _Group_Slot;

        [SerializeField]
        UISprite _Sprite_BGGrade;

        [SerializeField]
        UISprite _Sprite_Icon;

        [SerializeField]
        UISprite _Sprite_Direction;

        [System.NonSerialized]
        public int _RuneSlotID;
        /// <summary>
        /// Null exactly when the slot is empty, which IsEmpty reports; UpdateUI and SetEmpty keep
        /// it current.
        /// </summary>
        [System.NonSerialized]
        public ItemInfo _RuneInfo;

        private HeroInfo                    _HeroInfo;
        private UIPopupDialog_HeroRuneTable _ParentDlg;
        private bool                        _IsLock;
        private bool                        _IsEquip;
        private bool isBingoState;

        bool _IsSet = true;

        public bool IsSetSlot()
        {
            return _IsSet;
        }

        public void InitInfo(UIPopupDialog_HeroRuneTable p, HeroInfo heroInfo, int runeSlotID)
        {
            _ParentDlg = p;
            _HeroInfo = heroInfo;
            _RuneSlotID = runeSlotID;

            UpdateUI();
            UpdateEffect();
        }

        private void UpdateEffect()
        {

        }

        public override void UpdateUI()
        {
            // RuneSNList holds an item serial number per slot; a lookup that yields null treats
            // the slot as empty.
            _RuneInfo = NetDataContainer.GetItemInfo(_HeroInfo.RuneSNList[_RuneSlotID]);

            if (_RuneInfo != null)
            {
                // A rune whose recorded owner differs from this hero only logs an error; it is
                // still drawn.
                if (_RuneInfo.RuneInfo.HeroID != _HeroInfo.ID)
                {
                    Debug.LogError("히어로에 끼어진 룬의 히어로 아이디가 다름");
                }

                SetRune(_RuneInfo);
            }
            else
            {
                SetEmpty();
            }
        }

        public bool IsEmpty()
        {
            return _RuneInfo == null;
        }

        private void SetRune(ItemInfo runeInfo)
        {
            _Group_Slot.transform.parent.gameObject.SetActive(true);

            // The icon comes from the data table keyed by rune ID and grade together.
            Data_ItemAwakenRune excelRune = DataManager.GetItem<Data_ItemAwakenRune>(new TwoKey(runeInfo.ID, runeInfo.Grade));

            _Sprite_Icon.spriteName = excelRune.Icon;
            _Sprite_Icon.SetDirty();

            // The frame sprite name is built from the grade: grade 3 gives "grade_n_3", and
            // direction 4 below swaps it to "grade_k_3".
            _Sprite_BGGrade.spriteName = "grade_n_" + runeInfo.Grade;

            // 회전 초기화
            switch (_RuneInfo.RuneInfo.Direction)
            {
                // Directions 0 to 8 map to frame rotations: 0 is 45 degrees, 1 and 4 are 0, and 7
                // is 180. Any other value keeps the rotation left from before.
                case 0:
                    _Sprite_BGGrade.transform.rotation = Quaternion.Euler(0, 0, 45);
                    break;

                case 1:
                    _Sprite_BGGrade.transform.rotation = Quaternion.Euler(0, 0, 0);
                    break;

                case 2:
                    _Sprite_BGGrade.transform.rotation = Quaternion.Euler(0, 0, -45);
                    break;

                case 3:
                    _Sprite_BGGrade.transform.rotation = Quaternion.Euler(0, 0, 90);
                    break;

                case 4:
                    _Sprite_BGGrade.transform.rotation = Quaternion.Euler(0, 0, 0);
                    _Sprite_BGGrade.spriteName = "grade_k_" + runeInfo.Grade;  // 키스톤은 몸체를 바꿉니다... ㅡㅡ
                    break;

                case 5:
                    _Sprite_BGGrade.transform.rotation = Quaternion.Euler(0, 0, -90);
                    break;

                case 6:
                    _Sprite_BGGrade.transform.rotation = Quaternion.Euler(0, 0, 135);
                    break;

                case 7:
                    _Sprite_BGGrade.transform.rotation = Quaternion.Euler(0, 0, 180);
                    break;

                case 8:
                    _Sprite_BGGrade.transform.rotation = Quaternion.Euler(0, 0, -135);
                    break;
            }
            
            // 보간 맞추기
            _Sprite_BGGrade.MakePixelPerfect();
            _Sprite_BGGrade.SetDirty();

            // The direction backdrop is chosen by direction number alone; direction 2 uses
            // "rune_equip_bg_n_2".
            _Sprite_Direction.spriteName = string.Format("rune_equip_bg_n_{0}", runeInfo.RuneInfo.Direction);
            _Sprite_Direction.SetDirty();
        }

        public void SetEmpty()
        {
            _RuneInfo = null;

            // Hides the parent of the slot group, so frame, icon and direction vanish together;
            // SetRune and the animation coroutine switch the same object back on.
            _Group_Slot.transform.parent.gameObject.SetActive(false);
        }

        public void OnButton_Select()
        {
            // A locked slot ignores taps instead of notifying the parent dialog.
            if (_IsLock)
                return;

            _ParentDlg.OnRuneSelected(this);
        }

        public void SetBingo(bool b)
        {
            isBingoState = b;
        }
        public bool IsBingo()
        {
            return isBingoState;
        }

        public void SetState(SlotAnimState state, System.Action<AnimationClip> onComplete = null)
        {
            // Stopping earlier coroutines means a clip that is cut off by a new state never fires
            // its callback.
            StopAllCoroutines();
            StartCoroutine(CheckAnimationFinished(_AnimList[(int)state], onComplete));
        }

        IEnumerator CheckAnimationFinished(AnimationClip clip, System.Action<AnimationClip> onComplete)
        {
            // The slot is made visible before playing, so even an empty slot shows during a clip.
            _Group_Slot.transform.parent.gameObject.SetActive(true);

            _Animator.Play(clip.name);

            // Waits for the clip's length in scaled game time; the callback then receives the clip
            // that finished.
            yield return new WaitForSeconds(clip.length);

            if (onComplete != null)
                onComplete(clip);
        }
    }
}
