using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;

public class FBUserInfo
{
	public string id;			// 페이스북 ID는 숫자로 되어 있지만 26억을 넘으므로 string으로 함
	public string name;			// 이름 
	
	// 사진. 아직 다운로드 받지 않았다면 null
	public Texture2D photo = null;

	/// <summary>
	/// After the first download the photo is cached and later calls return synchronously. Calls
	/// made before that finishes each start their own download.
	/// </summary>
	public void GetPhoto(System.Action<Texture2D> onComplete)
    {
        if (null != photo)
        {
            onComplete(photo);
            return;
        }

        // Depends on FBManager.instance, which is set in Awake.
        FBManager.instance.StartCoroutine(getPhoto(id, onComplete));
    }

    private IEnumerator getPhoto(string FaceBookID, System.Action<Texture2D> onComplete)
    {
        WWW www = new WWW("https://graph.facebook.com/" + FaceBookID + "/picture");
        yield return www;
        photo = www.texture;
        onComplete(photo);
    }
}

public class FBManager : MonoBehaviour
{
	public System.Action OnLoginComplete;
	public System.Action	OnMyInfoComplete;
	public System.Action	OnFriendInfoComplete;

	[System.NonSerialized]
	public FBUserInfo me = new FBUserInfo();

	// 같이하는 친구 리스트. ID가 Key
	[System.NonSerialized]
	public Dictionary<string, FBUserInfo> friendList = new Dictionary<string, FBUserInfo>();
	
	public static FBManager instance;

	public string FriendSelectorTitle = "";
	public string FriendSelectorMessage = "Derp";
	public string FriendSelectorFilters = "[\"all\",\"app_users\",\"app_non_users\"]";
	public string FriendSelectorData = "{}";
	public string FriendSelectorExcludeIds = "";
	public string FriendSelectorMax = "";

    private bool isInit = false;

    public FBUserInfo GetUserInfo(string id)
    {
        if (id == me.id) return me;
        if (friendList.ContainsKey(id)) return friendList[id];
        return null;
    }

	/// <summary>
	/// Awake this instance. 처음 불리는 메소드
	/// </summary>
	void Awake()
    {
		// Each Awake overwrites instance, so the most recently awakened manager is the one used.
		instance = this;

        if (!isInit)
        {
            FB.Init(() =>
            {
                Debug.Log("Facebook Init Complete");

                // A session already logged in at init fires OnLoginComplete, just as a fresh Login
                // does.
                if (FB.IsLoggedIn)
                {
                    if (null != OnLoginComplete) OnLoginComplete();
                }

            }, (isGameShown) => { });
        }

	}
	
	/// <summary>
	/// Determines whether this instance is login.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is login; otherwise, <c>false</c>.
	/// </returns>
	public bool IsLogin()
	{
		return FB.IsLoggedIn;
	}

	/// <summary>
	/// Login this instance.
	/// </summary>
	public void Login()
	{
		//publish_actions 액션 권한도 주자.
		FB.Login("email,publish_actions,user_friends", delegate(FBResult result)
		{
			// Fires whatever the outcome, so listeners need IsLogin to tell success from cancel.
			if(null != OnLoginComplete) OnLoginComplete();
		});
	}

	/// <summary>
	/// Posts the game score.
	/// </summary>
	/// <param name='Score'>
	/// Score.
	/// </param>
	public void PostGameScore(int Score)
	{
		Dictionary<string, string> data = new Dictionary<string, string>
		{
			{ "score", Score.ToString()}
		};
		
		FB.API("/me/scores", Facebook.HttpMethod.POST, Callback, data);
	}
	
	/// <summary>
	/// Apps the invite.
	/// </summary>
	public void AppInvite()
	{
		CallAppRequestAsFriendSelector();
	}
	
	/// <summary>
	/// Calls the app request as friend selector.
	/// </summary>
	private void CallAppRequestAsFriendSelector()
	{
		// An empty FriendSelectorMax means no limit. A non-numeric value is logged and also leaves
		// no limit.
		int? MaxRecipients = null;
		if (FriendSelectorMax != "")
		{
			try
			{
				MaxRecipients = int.Parse(FriendSelectorMax);
			}
			catch (System.Exception e)
			{
				Debug.LogWarning(e.Message);
			}
		}
		// Comma-separated IDs. An empty string sends null rather than an empty array.
		string[] excludeIDs = FriendSelectorExcludeIds == "" ? null : FriendSelectorExcludeIds.Split(',');
		FB.AppRequest(
			FriendSelectorMessage,
			null,
			FriendSelectorFilters,
			excludeIDs, 
			MaxRecipients,
			FriendSelectorData,
			FriendSelectorTitle,
			Callback
		);
	}
	
	/// <summary>
	/// Callback the specified result.
	/// </summary>
	/// <param name='result'>
	/// Result.
	/// </param>
	private void Callback(FBResult result)
	{
	}
	

	/// <summary>
	/// Posts the screen shot.
	/// </summary>
	/// <param name='Score'>
	/// Score.
	/// </param>
	public void PostScreenShot(int Score, Texture2D tex)
	{
		byte[] bytes = tex.EncodeToPNG();
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", bytes, "InteractiveConsole.png");
		wwwForm.AddField( "message", string.Format("[Kingdom Strike] Best Score {0}", Score) );
		FB.API("me/photos", Facebook.HttpMethod.POST, Callback, wwwForm);
	}

	/// <summary>
	/// Mes the info. 자신의 정보를 가져오기
	/// </summary>
	public void MeInfo()
	{
		//name, picture 정보를 찾아야함.
		FB.API("/me", Facebook.HttpMethod.GET, delegate(FBResult result)
		{
			var obj = Json.Deserialize(result.Text) as Dictionary<string, object>; 
			
			// A new object replaces me, so any photo cached on the previous one is dropped.
			me = new FBUserInfo();
			me.name = obj["name"] as string;
			me.id = obj["id"] as string;
			if(null != OnMyInfoComplete) OnMyInfoComplete();
		});
	}

	/// <summary>
	/// Friends the info. 친구 리스트를 가져오기
	/// </summary>
	public void FriendInfo()
	{
		//name, picture 정보를 찾아야함.
		FB.API("me/friends", Facebook.HttpMethod.GET, delegate(FBResult result)
		{
			// Cleared before parsing, so a response without "data" leaves an empty list and still
			// fires OnFriendInfoComplete.
			friendList.Clear();
			
			var obj = Json.Deserialize(result.Text) as Dictionary<string, object>; 
			object friendObj;

			List<object> dataList = new List<object>();
			if(obj.TryGetValue("data", out friendObj))
			{
				dataList = obj["data"] as List<object>;
				
				if(dataList.Count > 0)
				{
					for(int i=0; i<dataList.Count; i++)
					{
						Dictionary<string, object> userObject = (Dictionary<string, object>) dataList[i];
						FBUserInfo userInfo = new FBUserInfo();
						
						userInfo.name = userObject["name"] as string;
						userInfo.id = userObject["id"] as string;
						
						// Keyed by id; GetUserInfo looks friends up by this key.
						this.friendList.Add(userInfo.id, userInfo);
					}
				}
			}
			if(null != OnFriendInfoComplete) OnFriendInfoComplete();
		});
	}
}
