/*
 * Shows a monthly shop entry with a package price and a screenshot fetched from the asset bundle
 * base URL plus the row's relative path. The _IsScreenshotLoading flag is set before the coroutine
 * starts and is never cleared. Only the first UpdateUI therefore downloads, and later calls
 * refresh just the price. The buy button raises Shop_BuyMonthlyItem with the row Id.
 */
using UnityEngine;
using System.Collections;
using ExcelData;
using NetCommon;

namespace UI
{
    public class UIWidget_MonthlyShop_ItemInfo : UIWidgetBase
    {
        [SerializeField]
        UITexture _Texture_Screenshot;      
        [SerializeField]
        UILabel _Label_Price;


        ExcelData.Data_EventItemMonthyShop _Data;
        ExcelData.Data_ShopPackageItem _DataPackage;
        bool _IsScreenshotLoading = false;

        public void InitSlot(ExcelData.Data_EventItemMonthyShop data)
        {          
            _Data = data;
            _DataPackage = ExcelData.DataManager.Data_ShopPackageItem.Find(data.PackageItemID);

            UpdateUI();
        }

        public override void UpdateUI()
        {
            if (_IsScreenshotLoading == false)
            {
                _IsScreenshotLoading = true;
                StartCoroutine(DownloadScreenshot());
            }

            _Label_Price.text = _DataPackage.Price.ToString("N0");
        }

        IEnumerator DownloadScreenshot()
        {
            string url = UnityLibrary.AssetBundle.AssetBundleManager.Instance.GetBaseURL() + _Data.ScreenshotURL;
            WWW www = new WWW(url);
            // Yielding the WWW waits until the request finishes, and only then is its texture
            // assigned.
            yield return www;

            _Texture_Screenshot.mainTexture = www.texture;
            _Texture_Screenshot.SetDirty();
        }

        public void OnButton_Buy()
        {
            UIEventCallback.EventCall(UIEvent.Shop_BuyMonthlyItem, _Data.Id);
        }
    }
}
