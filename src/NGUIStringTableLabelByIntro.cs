/*
 * Replaces the text of the UILabel on the same object with the intro string table entry for
 * StringID, once at Start, using Message as format argument {0}. When the entry is missing, it
 * logs an error that names the enclosing dialog or screen, if there is one, and shows an error
 * text on the label instead.
 */
using System.Text;
using UI;
using UnityEngine;

public class NGUIStringTableLabelByIntro : MonoBehaviour
{
    [SerializeField]
    string StringID = null;

    [SerializeField]
    string Message = null;    

    void Start()
    {
        // Without an ID the label keeps its authored text.
        if (string.IsNullOrEmpty(StringID))
        {
            return;
        }        

        // 동일 앵커 오브젝트에 대하여 StringID에 해당하는 String으로 Text변경
        UILabel uiLabel = GetComponent<UILabel>();
        if (null == uiLabel)
        {
            return;
        }                

        string str = UIScreen_Intro.GetString(StringID);
        if (false == string.IsNullOrEmpty(str))
        {
            // Message fills placeholder {0} only; a table string that uses a higher index such as
            // {1} makes string.Format throw a FormatException.
            uiLabel.text = string.Format(str ,Message);
        }                
        else
        {
            UIDialogBase dialogBase = transform.GetComponentInParent<UIDialogBase>();
            UIScreenBase screenBase = transform.GetComponentInParent<UIScreenBase>();
			// Dialog is checked before screen, so a label inside a dialog that sits under a screen
			// is reported under the dialog's ID.
			if (null != dialogBase)
			{
				Debug.LogError(string.Format("[{0}] 다이얼로그 > [{1}] 오브젝트에 스트링테이블 아이디 [{2}] 를 찾을수 없습니다.", dialogBase.ID, gameObject.name, StringID));
			}
			else if (null != screenBase)
			{
				Debug.LogError(string.Format("[{0}] 스크린 > [{1}] 오브젝트에 스트링테이블 아이디 [{2}] 를 찾을수 없습니다.", screenBase.ID, gameObject.name, StringID));
			}
			else
			{
				Debug.LogError(string.Format("[{0}] 오브젝트에 스트링테이블 아이디 [{1}] 를 찾을수 없습니다.", gameObject.name, StringID));
			}

            uiLabel.text = string.Format("[에러] {0} 없는 아이디", StringID);
        }

        // 다음 프레임에 다시 세팅해 주지 않도록 함
        enabled = false;
    }
}
