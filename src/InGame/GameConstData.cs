/*
 * Holds game-wide tuning data: static camera and timing values plus public setting objects that
 * each start as a new instance. Create makes sure one copy exists. If none exists, it loads the
 * GameConstData prefab through AssetBundleManager, instantiates it under a fixed name, keeps it
 * across scene loads and then calls onComplete. If one already exists, onComplete runs right away.
 */
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using System.Collections.Generic;
using Utility;
using UI;
using UnityLibrary.AssetBundle;

namespace InGame
{
	public class GameConstData : Utility.Singleton<GameConstData>
	{
		// Common
		public	static int						CAMERA_SIZE		=	 400;
		public	static int						CAMERA_FAR		=	10000;
		public	static int						MAX_ITERATION	=	10000;

		public	static Vector3					CAMERA_RECT		=	new Vector3( 480.0f, 800.0f, 0.0f );
		/// <summary>
		/// Static initializers run in text order, so CAMERA_RECT must stay above this line. Here x
		/// is 480 / 2 = 240, and it would be 0 if the order were swapped.
		/// </summary>
		public	static Vector3					CAMERA_INIT_POS	=	new Vector3( CAMERA_RECT.x/2.0f, 0.0f, -1000.0f );

		public	static float					Max_ShadowDistance	=	100f;
		public	static float					UIStageClearBonusTime = 10.0f;

		public	InGameCommonSetting				InGameCommonSetting					=	new InGameCommonSetting();
		public 	InGameEffectList				InGameEffectList					=	new InGameEffectList();
		public	Data_InGame_RescueSetting		RescueSetting						=	new Data_InGame_RescueSetting();
		public	Data_InGame_CampfireSetting		CampfireSetting						=	new Data_InGame_CampfireSetting();
		public	Data_InGame_ShipSetting			ShipSetting							=	new Data_InGame_ShipSetting();
		public	ScreenOverayEffect				ScreenOverayEffect					=	new ScreenOverayEffect();
		public	TimeSlowEffect					TimeScaleEffect						=	new TimeSlowEffect();

		public	List<AirBorneActionSetting>		AirBorneActionSettingData			=	new List<AirBorneActionSetting>();
		public	List<DamagedFontAnimationData>	DamageFontAnimationData				=	new List<DamagedFontAnimationData>();
		public 	List<CameraShakeSetting>		CameraEffect_Shake					=	new List<CameraShakeSetting>();
		public	List<InGame_HeroLvEffect>		HeroLevelEffect						=	new List<InGame_HeroLvEffect>();
		public	ColorEffectUnit					ColorEffect_Death					=	new ColorEffectUnit();
		public	ColorEffectUnit					ColorEffect_Damaged					=	new ColorEffectUnit();

		public	CoinDropAnimationData			CoinDropAnimationData_Default		=	new CoinDropAnimationData();
		public	CoinDropAnimationData			CoinDropAnimationData_Boss			=	new CoinDropAnimationData();
		public	CoinDropAnimationData			ItemDropAnimationData				=	new CoinDropAnimationData();
		public	CoinDropAnimationData			HammerDropAnimationData				=	new CoinDropAnimationData();
		public	CoinDropAnimationData			HammerAdvancedDropAnimationData		=	new CoinDropAnimationData();


		public	UIEffectList						UIEffectList					=	new UIEffectList();
		public	UITalkInfoList						UITalkInfoList					=	new UITalkInfoList();
		public	AlarmMessageEffectSetting			AlarmMessageEffectSetting		=	new AlarmMessageEffectSetting();
		public 	CoinTextEffectSetting				CoinTextEffect_CurrentDeck		=	new CoinTextEffectSetting();
		public 	CoinTextEffectSetting				RubyTextEffect_CurrentDeck		=	new CoinTextEffectSetting();
		
		public	Data_InGame_Tutorial				Data_InGame_Tutorial			= 	new Data_InGame_Tutorial();



	public static void Create(System.Action onComplete)
	{
		if ( false == Singleton<GameConstData>.IsExist() )
		{
			// The static LoadObject splits this path into bundle "Manager" and asset
			// "GameConstData.prefab". With the default Android platform, the bundle looked up is
			// "Manager.Android".
			AssetBundleManager.LoadObject("Manager/GameConstData.prefab", (Object obj) =>
			{
				if( null == obj)
				{
					// A null load returns here without calling onComplete.
					return;
				}

				GameObject inst = (GameObject)GameObject.Instantiate(obj as GameObject);
				inst.name = "GameConstData";
				// Keeps the instance across scene loads.
				GameObject.DontDestroyOnLoad(inst);


				

				if (onComplete != null)
					onComplete();
			} );
		}
		else
		{

			// When the singleton already exists, the callback runs synchronously, before Create
			// returns.
			if (onComplete != null)
				onComplete();
		}
	}
}


}
