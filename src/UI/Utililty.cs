/*
 * Static helpers for NGUI widgets and for times on the game's service clock. Service time is UTC
 * plus the Time_GMT offset from the settings table. The daily reset is the Time_System_Clear time
 * of day on that clock, and the shop refresh time counts fixed intervals from the latest reset.
 * The widget helpers tint buttons, set sprites, textures and alpha, and return early when the
 * target is null.
 */
using UnityEngine;

namespace UI
{
    public class Utililty
    {
        /// <summary>
        /// The gray tints disabled or dimmed buttons, sprites and labels; enableColor is plain
        /// white, which leaves them untinted.
        /// </summary>
        public static Color disableColor = new Color(0.6f, 0.6f, 0.6f, 1.0f);
        public static Color enableColor = new Color(1f, 1f, 1f, 1f);

        public static void SetAlphaChild(GameObject o, float a)
        {
            if (null == o)
                return;
			
			// Passing true includes inactive children, so hidden widgets also get the alpha.
			UIWidget[] widgtes = o.GetComponentsInChildren<UIWidget>(true);
            for (int i = 0; i < widgtes.Length; i++)
			{
				widgtes[i].alpha = a;
			}
        }

        //////////////////////////////////////////////////////////
        // Time 관련
        public static System.DateTime GetCurrentServiceTime()
        {
            // Time_GMT must parse as a TimeSpan. With an offset of 9 hours, 15:00 UTC becomes
            // 00:00 the next day.
            string gmt = ExcelData.DataManager.Data_Config_GameSetting.Find(ExcelData.GameSetting.Time_GMT).Value;
            return System.DateTime.UtcNow + System.TimeSpan.Parse(gmt);
        }
        /// <summary>
        /// Returns the next reset on service time. With a reset at 05:00, 10:00 gives tomorrow
        /// 05:00 and 03:00 gives today 05:00. At exactly 05:00 the time is not greater, so it
        /// returns today 05:00.
        /// </summary>
        public static System.DateTime GetSystemResetTime()
        {
            System.DateTime current = GetCurrentServiceTime();
            string systemTime = ExcelData.DataManager.Data_Config_GameSetting.Find(ExcelData.GameSetting.Time_System_Clear).Value;
            System.TimeSpan convertSystemTime = System.TimeSpan.Parse(systemTime);
            if (current.TimeOfDay > convertSystemTime)//리셋 시간보다 큼
            {
                System.DateTime result = current.Date + convertSystemTime;
                result = result.AddDays(1);
                return result;
            }
            else//리셋 시간보다 작음
            {
                System.DateTime result = current.Date + convertSystemTime;
                return result;
            }
        }
        /// <summary>
        /// Applies the same rule to the time one day earlier, which gives the latest reset before
        /// now: 10:00 gives today 05:00, 03:00 gives yesterday 05:00, and exactly 05:00 gives
        /// yesterday 05:00.
        /// </summary>
        public static System.DateTime GetSystemResetTimeBefore()
        {
            System.DateTime current = GetCurrentServiceTime();
            current = current.Subtract(System.TimeSpan.FromDays(1));//하루 전

            string systemTime = ExcelData.DataManager.Data_Config_GameSetting.Find(ExcelData.GameSetting.Time_System_Clear).Value;
            System.TimeSpan convertSystemTime = System.TimeSpan.Parse(systemTime);
            if (current.TimeOfDay > convertSystemTime)//리셋 시간보다 큼
            {
                System.DateTime result = current.Date + convertSystemTime;
                result = result.AddDays(1);
                return result;
            }
            else//리셋 시간보다 작음
            {
                System.DateTime result = current.Date + convertSystemTime;
                return result;
            }
        }
        /// <summary>
        /// Gives the Unix seconds of the next reset from GetSystemResetTime.
        /// </summary>
        public static long GetSystemResetTimeTotalSecond()
        {
            return NetCommon.UnixDateTimeHelper.ToUnixTimeTotalSecond(Utililty.GetSystemResetTime());
        }

        /// <summary>
        /// Counts the whole intervals since the latest reset and returns the Unix time of the next
        /// boundary. With a reset at 05:00, a 6-hour interval (21600 s) and a time of 16:30, that
        /// is 41400 s, 1 whole interval and 43200 s, so the result is 17:00. The interval must not
        /// be zero, or the integer division throws.
        /// </summary>
        public static long GetNextNormalShopRefreshTime()//다음 갱신 시간
        {
            string interval = ExcelData.DataManager.Data_Config_GameSetting.Find(ExcelData.GameSetting.Time_NormalShop_RefreshInterval).Value;

            System.DateTime _now = NetCommon.UnixDateTimeHelper.ToUnixDateTime(System.DateTime.UtcNow, ExcelData.DataManager.GMT);
            System.DateTime _reset = GetSystemResetTimeBefore();
            System.TimeSpan _interval = System.TimeSpan.Parse(interval);
            System.TimeSpan _left = _now - _reset;

            int _iLeft = (int)_left.TotalSeconds;
            int _interval2 = (int)_interval.TotalSeconds;
            int _count = _iLeft / _interval2;
            int _seconds = (_count + 1) * _interval2;

            return NetCommon.UnixDateTimeHelper.ToUnixTimeTotalSecond(_reset) + _seconds;
        }
        ////////////////////////////////////////////////////////////
        // 버튼
        public static void SetButtonEnable(bool enable, UIButton button)
        {
            // Disabling turns off both the component and the collider, so the button takes no
            // clicks. It also tints the tween target's sprite and the labels that are direct
            // children; labels nested deeper keep their color.
            if (null == button)
                return;

            button.disabledColor = disableColor;

            button.enabled = enable;
            button.collider.enabled = enable;

            UISprite spr = button.tweenTarget.GetComponent<UISprite>();
            if (null != spr)
            {
                spr.color = enable ? enableColor : disableColor;
            }

            for (int i = 0; i < button.transform.childCount; ++i)
            {
                Transform childTM = button.transform.GetChild(i);
                UILabel label = childTM.GetComponent<UILabel>();
                if (null != label)
                {
                    label.color = enable ? enableColor : disableColor;
                }
            }
        }

        /// <summary>
        /// Only changes colors; the button and its collider stay enabled, so a dimmed button can
        /// still be clicked.
        /// </summary>
        public static void SetButtonDimmed(bool enable, UIButton button)
        {
            if (null == button)
                return;

            button.defaultColor = enable ? enableColor : disableColor;
            button.UpdateColor(true, true);

            UISprite spr = button.tweenTarget.GetComponent<UISprite>();
            if (null != spr)
            {
				spr.color = enable ? enableColor : disableColor;
            }
        }

        public static void SetSprite(UISprite sp, string spriteName, bool resetSize = false)
        {
            if (null == sp)
                return;
            
            // With resetSize set, MakePixelPerfect sizes the sprite to its source size; SetDirty
            // then marks it for redraw.
            sp.spriteName = spriteName;

            if (resetSize)
                sp.MakePixelPerfect();
			
			sp.SetDirty();
        }
        public static void SetBigSprite(UITexture sp, string resPath, bool resetSize = false)
        {
            if (null == sp)
                return;
            // Loads from a Resources path. A missing asset, or one that is not a Texture, gives
            // null through the as cast, and that null is assigned as the texture.
            Texture texture = Resources.Load(resPath) as Texture;
            sp.mainTexture = texture;

            if (resetSize)
                sp.MakePixelPerfect();

            sp.SetDirty();
        }
    }
}
