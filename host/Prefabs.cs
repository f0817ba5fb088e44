// The prefabs and asset bundles the code loads, rebuilt in code (Unity's prefab files are not in
// the project): the managers under Resources/Manager, every dialog by its UIDialogPath, and the
// bundles (data tables, effect tool, const data; art as blank placeholders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using CharacterTool;
using ExcelData;
using InGame;
using NetCommon;
using NetCommon.Client;
using UI;
using UnityEngine;
using UnityLibrary.AssetBundle;
using Utility;
using Object = UnityEngine.Object;

public static class Prefabs
{
	static HostOptions _options;
	static readonly Dictionary<string, Type> _dialogs = new Dictionary<string, Type>();
	static readonly Dictionary<string, AssetBundle> _bundles = new Dictionary<string, AssetBundle>();
	static BundleInfoList _bundleList;
	public static BundleInfoList Bundles { get { return _bundleList; } }

	// Arrays of widgets get this many entries, unless named here (deck tabs: one per deck; the nine
	// rune cells and their eight lines; the three reincarnation passives; a ten-draw's result slots).
	const int ArrayLength = 6;
	static readonly Dictionary<string, int> _arrayLengths = new Dictionary<string, int> { { "_ButtonDeck", 3 }, { "_Widget_ItemSlot", 10 }, { "_Grid_RunePage", 9 }, { "_LineAnimator", 8 }, { "_Sprite_Bonus_Checked", 3 }, { "_Sprite_Bonus_Unchecked", 3 }, { "_Label_Bonus_Ability", 3 } };
	// Templates: GameObject fields that the code clones and then asks for this component
	// ("A>B": a root holding A whose first child, the one cloned, holds B).
	static readonly Dictionary<string, string> _templates = new Dictionary<string, string>
	{
		{ "UIDialog_BattleDeck_HeroList._ScrollObject", "UIWidget_BattleDeck_HeroListInfo" },
		{ "UIDialog_Quest_Collecting._Prefab_Widget_QuestInfo", "UIWidget_Quest_Slot_CollectingGroup" },
		{ "UIDialog_Quest_Daily._Prefab_Widget_QuestInfo", "UIWidget_Quest_Slot_Daily" },
		{ "UIDialog_Quest_Mission._Prefab_Widget_QuestInfo", "UIWidget_Quest_Slot_Mission" },
		{ "UIDialog_Shop_Item._Slot_Item", "UIWidget_Shop_Item_Slot" },
		{ "UIPopupDialog_Shop_EventShop._Slot_Item", "UIWidget_Shop_Item_Slot" },
		{ "UIPopupDialog_Event_Attendance._Slot_Item", "UIWidget_Attendance_ItemInfo" },
		{ "UIPopupDialog_Event_ItemMonthlyShop._Slot_Item", "UIWidget_MonthlyShop_ItemInfo" },
		{ "UIPopupDialog_MailList._Widget_ItemSlot", "UIWidget_MailList_Slot" },
		{ "UIPopupDialog_Arena_History._Widget_Slot", "UIWidget_Slot_Arena_HistoryInfo" },
		{ "UIPopupDialog_Arena_RankingList._Widget_Slot", "UIWidget_Slot_Arena_RankingInfo" },
		{ "UIPopupDialog_HeroEquipmentEnchant._Widget_Slot_EquipmentEnchantItem", "UIWidget_Slot_EquipmentEnchantItem" },
		{ "UIPopupDialog_HeroInfo._Prefab_Widget_SlotEquipment", "UIWidget_Slot_Equipment" },
		{ "UIPopupDialog_HeroInfo._Widget_Skill", "UIWidget_HeroSkillInfo_Slot" },
		{ "UIPopupDialog_HeroInfo._Prefab_HeroListPrefab", "UIWidget_HeroInfo_HeroListInfo" },
		{ "UIPopupDialog_HeroSwitch._Prefab_Widget_SwitchListInfo", "UIWidget_HeroSwitch_ChangeSlotInfo" },
		{ "UIPopupDialog_RuneSwitch._Widget_ItemSlot", "UIWidget_RuneSwitch_Slot" },
		{ "UIPopupDialog_TacticInfo._Prefab_TacticListPrefab", "UIWidget_Tactic_TacticListInfo" },
		{ "UIPopupDialog_TacticSwitch._Prefab_Widget_SwitchChangeInfo", "UIWidget_Tactic_SwitchChangeSlotInfo" },
		{ "UIPopupDialog_ItemInfo._Prefab_GameObejct_IndunInfo", "UIWidget_ItemInfo_WayToGet" },
		{ "UIPopupDialog_AwakenRuneItemInfo._Prefab_GameObejct_IndunInfo", "UIWidget_ItemInfo_WayToGet" },
		{ "UIDialog_Warehouse_Hero._Prefab_Widget_BagItemList", "UIWidget_Warehouse_HeroItem" },
		{ "UIDialog_Warehouse_Tactic._Prefab_Widget_BagItemList", "UIWidget_Warehouse_TacticItem" },
		{ "UIDialog_Warehouse_Rune._Prefab_Widget_BagItemList", "UIWidget_Warehouse_RuneItem" },
		{ "UIDialog_Warehouse_FragmentItemList._Prefab_Widget_BagItemList", "UIWidget_Warehouse_ListItem" },
		{ "UIDialog_Warehouse_EquipmentEnchantItemList._Prefab_Widget_BagItemList", "UIWidget_Warehouse_ListItem" },
		{ "UIPopupDialog_HeroRuneTable._AwakenRuneSlot", "UIWidget_HeroInfo_AwakenRunSlot" },
		{ "UIPopupDialog_HeroRuneTable._AwakenRuneSlot_Big", "UIWidget_HeroInfo_AwakenRunSlot" },
		{ "UIPopupDialog_HeroRuneTable._Widget_RuneTypeSlot", "UIWidget_HeroInfo_RuneTypeSlot" },
		{ "UIPopupDialog_HeroSkillInfo._Slot_Info", "UIWidget_HeroSkillInfo_Slot" },
		{ "UIPopupDialog_MailItemContent._Prefab_ItemSlot", "UIWidget_Slot_Item" },
		{ "UIWidget_Summoner_TacticSlotList._Slot", "UIWidget_PlayInfo_TacticSlot" },
		{ "UIPopupDialog_BattleDeck_SelectSupportTeam._Prefab_TeamTitle_FriendTeam", "UILabel" },
		{ "UIPopupDialog_BattleDeck_SelectSupportTeam._Prefab_TeamTitle_MyTeam", "UILabel" },
		{ "UIWidget_Slot_Hero._EnchantStarRoot", "UIGrid>UISprite" },
		{ "UIWidget_StageSelect_TeamInfo._Prefab_CurrentDeckTeamNumber", "UILabel" },
		{ "UIWidget_StageSelect_TeamInfo._Prefab_OtherDeckTeamNumber", "UILabel" },
		{ "UIDialog_InGame_IndunReady_Normal._Prefab_RewardItem", "UIWidget_Slot_Item" },
		{ "UIDialog_InGame_IndunReady_Normal._Prefab_Monster", "UIWidget_Slot_Monster" },
		{ "UIDialog_InGame_IndunReady_Normal._Prefab_HeroSupport", "UIWidget_Slot_Hero" },
		{ "UIDialog_InGame_IndunReady_Special._Prefab_RewardItem", "UIWidget_Slot_Item" },
		{ "UIDialog_InGame_IndunReady_Special._Prefab_Monster", "UIWidget_Slot_Monster" },
		{ "UIDialog_InGame_IndunReady_Farming._Prefab_HeroSupport", "UIWidget_Slot_Hero" },
		{ "UIDialog_InGame_PlayInfo_Special._Prefab_ItemReward", "UIWidget_Slot_Item" },
		{ "UIDialog_BattleDeck_StageClearBonus._Prefab_RewardItem_SlotItem", "UIWidget_Slot_Item" },
		{ "UIPopupDialog_StageSelect._Prefab_StageInfo", "UIWidget_StageSelect_StageInfo" },
		{ "UIPopupDialog_BattleDeck_SelectSupportTeam._Prefab_TeamInfo", "UIWidget_BattleDeck_SupportTeamInfo" },
		{ "UIWidget_BattleDeck_SupportTeamInfo._Prefab_HeroListPrefab", "UIWidget_Slot_Hero" },
	};
	// Templates that the prefab holds hidden (the dialog shows them only while it clones them).
	static readonly HashSet<string> _hiddenTemplates = new HashSet<string> { "UIPopupDialog_Arena_History._Widget_Slot", "UIPopupDialog_Arena_RankingList._Widget_Slot" };

	public static void Register(HostOptions options)
	{
		_options = options;
		_bundles.Clear();
		_dialogs.Clear();
		foreach (Type type in typeof(UIDialogBase).Assembly.GetTypes())
		{
			UIDialogPathAttribute path = type.GetCustomAttribute<UIDialogPathAttribute>(false);
			if (path != null && path.ResType == DialogResType.Resources)
				_dialogs[path.Path] = type;
		}

		EngineHost.RegisterResource("Manager/GameApplication", GameApplicationPrefab());
		EngineHost.RegisterResource("Manager/NetManager", NetManagerPrefab());
		EngineHost.RegisterResource("Manager/GameManager", Node("GameManager", typeof(InGame.GameManager)));
		EngineHost.RegisterResource(TutorialPrefab.Path, TutorialPrefab.Build());
		EngineHost.RegisterResource(GuidePrefab.Path, GuidePrefab.Build(options.AssetsDir));
		EngineHost.ResourceFallback = Resource;
		EngineHost.BundleSource = Bundle;

		// The bundles count as downloaded: the local version list names each one the host serves.
		_bundleList = BundleList();
		BundleInfoListLoader.SaveFile(_bundleList, true);
	}

	/// <summary>
	/// A prefab (asset) holding the components, whose serialized widget fields and widget arrays
	/// are filled with child objects, a few levels deep, as the scene's prefabs had them wired.
	/// </summary>
	public static GameObject Node(string name, params Type[] types)
	{
		return Node(name, 3, types);
	}

	static GameObject Node(string name, int depth, Type[] types)
	{
		GameObject go = EngineHost.BuildPrefab(name);
		foreach (Type type in types)
		{
			Wire(go, go.AddComponent(type), depth);
			// A button takes taps through its collider.
			if ((typeof(UIButtonColor).IsAssignableFrom(type) || type.Name.Contains("Button")) && go.GetComponent<Collider>() == null)
				go.AddComponent<BoxCollider>();
			// A list slot fades through the NGUI widget it sits on.
			if (typeof(UIWidgetBase).IsAssignableFrom(type) && type.Name.Contains("_Slot") && go.GetComponent<UIWidget>() == null)
				go.AddComponent<UIWidget>();
		}
		return go;
	}

	public static GameObject Child(GameObject parent, GameObject child)
	{
		child.transform.parent = parent.transform;
		return child;
	}

	static void Wire(GameObject go, Component c, int depth)
	{
		Wire(go, c, c.GetType(), depth);
	}

	static void Wire(GameObject go, object c, Type type, int depth)
	{
		// A scroll list clones its rows from the template that its dialog shows around Init.
		GameObject rowTemplate = null;
		UIDraggablePanel2 list = null;
		for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				bool serialized = (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), true);
				if (!serialized)
					continue;
				Type ft = f.FieldType;
				// Unity's serializer never leaves a string or a list null.
				if (ft == typeof(string) && f.GetValue(c) == null)
					f.SetValue(c, string.Empty);
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null)
					f.SetValue(c, Activator.CreateInstance(ft));
				// Nor a plain serializable class, whose fields it fills the same way; the clips it
				// names are blank ones.
				else if (IsPlain(ft))
				{
					object value = f.GetValue(c);
					if (value == null)
						value = Activator.CreateInstance(ft);
					// A talk set in the inspector names at least one line.
					if (value is UITalkInfoList.TalkInfo talk && talk.stringTableID.Count == 0)
						talk.stringTableID.Add("IDS_TALK_1");
					if (depth > 0)
						Wire(go, value, ft, depth - 1);
					f.SetValue(c, value);
				}
				else if (ft == typeof(AnimationClip) && f.GetValue(c) == null)
					f.SetValue(c, new AnimationClip() { name = f.Name });
				else if (ft == typeof(AnimationClip[]) && f.GetValue(c) == null)
					f.SetValue(c, Enumerable.Range(0, ArrayLength).Select(i => new AnimationClip() { name = f.Name + i }).ToArray());
				// Arrays of numbers (delays) or of plain classes get as many entries as widget arrays.
				else if (ft.IsArray && (ft.GetElementType().IsPrimitive || IsPlain(ft.GetElementType())) && f.GetValue(c) == null)
				{
					Array array = Array.CreateInstance(ft.GetElementType(), ArrayLength);
					for (int i = 0; i < ArrayLength && !ft.GetElementType().IsPrimitive; i++)
						array.SetValue(Activator.CreateInstance(ft.GetElementType()), i);
					f.SetValue(c, array);
				}
				else if (IsWidget(ft))
				{
					if (f.GetValue(c) is Object cur && cur)
						continue;
					string template;
					if (ft == typeof(GameObject) && _templates.TryGetValue(t.Name + "." + f.Name, out template))
					{
						string[] parts = template.Split('>');
						GameObject root = Child(go, Node(f.Name, depth - 1, new[] { FindType(parts[0]) }));
						if (parts.Length > 1)
							Child(root, Node(parts[1], depth - 1, new[] { FindType(parts[1]) }));
						root.SetActive(!_hiddenTemplates.Contains(t.Name + "." + f.Name));
						f.SetValue(c, rowTemplate = root);
					}
					else
						f.SetValue(c, Widget(go, f.Name, ft, depth));
					list = f.GetValue(c) as UIDraggablePanel2 ?? list;
				}
				else if (ft.IsArray && IsWidget(ft.GetElementType()))
				{
					if (f.GetValue(c) is Array cur && cur.Length > 0)
						continue;
					int n;
					if (!_arrayLengths.TryGetValue(f.Name, out n))
						n = ArrayLength;
					Array array = Array.CreateInstance(ft.GetElementType(), n);
					for (int i = 0; i < n; i++)
						array.SetValue(Widget(go, f.Name + i, ft.GetElementType(), depth), i);
					f.SetValue(c, array);
				}
			}
		}
		if (list != null && rowTemplate != null)
			Set(list, "_ItemTemplate", rowTemplate);
	}

	static Type FindType(string name)
	{
		return typeof(UIDialogBase).Assembly.GetTypes().Concat(typeof(UILabel).Assembly.GetTypes()).First(t => t.Name == name);
	}

	static bool IsPlain(Type t)
	{
		return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
	}

	static bool IsWidget(Type t)
	{
		return !t.IsAbstract && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t));
	}

	static object Widget(GameObject parent, string name, Type type, int depth)
	{
		bool plain = type == typeof(GameObject) || type == typeof(Transform);
		GameObject child = Child(parent, depth > 0 && !plain ? Node(name, depth - 1, new[] { type }) : EngineHost.BuildPrefab(name, plain ? new Type[0] : new[] { type }));
		if (type == typeof(GameObject))
			return child;
		return type == typeof(Transform) ? child.transform : (object)child.GetComponent(type);
	}

	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	// ---- Resources ----

	static GameObject GameApplicationPrefab()
	{
		GameObject go = Node("GameApplication", typeof(GameApplication));
		GameApplication app = go.GetComponent<GameApplication>();
		// The bundles and the notice come from assets/, not from the address the prefab names.
		Set(app, "_assetBundleBaseURL", new Uri(_options.AssetsDir).AbsoluteUri.TrimEnd('/'));
		app._LogNetwork = true;
		return go;
	}

	static GameObject NetManagerPrefab()
	{
		GameObject go = Node("NetManager", typeof(NetManager));
		go.GetComponent<NetManager>()._ServerInfoList = new List<HttpConnectServerInfo>
		{
			new HttpConnectServerInfo
			{
				serverType = ServerType.Session,
				baseURL = _options.ServerURL ?? string.Empty,
				osType = RuntimePlatform.Android,
				serviceType = ServiceType.Develope,
				senderType = _options.ServerURL == null ? SenderType.FAKE : SenderType.UnityHTTP,
			},
		};
		return go;
	}

	// Dialogs by their UIDialogPath, each on its NGUI panel; any other path is art: a blank placeholder.
	static Object Resource(string path)
	{
		Type dialog;
		GameObject go = _dialogs.TryGetValue(path, out dialog) ? Node(dialog.Name, dialog, typeof(UIPanel)) : EngineHost.BuildPrefab(Path.GetFileName(path));
		// The recharge tab lays out one slot a package that it sells (rubies for cash, coins for
		// rubies), each given its id in the inspector.
		if (dialog == typeof(UIDialog_Shop_Recharge))
			foreach (string[] row in File.ReadLines(Path.Combine(_options.AssetsDir, "ShopPackageItem.csv")).Skip(1).Select(line => line.Split(',')))
				if ((row[5] == "Cash" && row[7] != string.Empty) || (row[5] == "Ruby" && row[8] != string.Empty))
					Set(Child(go, Node("Slot_" + row[0], typeof(UIWidget_Shop_Recharge_Slot))).GetComponent<UIWidget_Shop_Recharge_Slot>(), "_PackageID", int.Parse(row[0]));
		// The mail's contents group sizes its collider to the text.
		if (dialog == typeof(UIPopupDialog_MailItemContent))
			go.transform.Find("_Group_Contents").gameObject.AddComponent<BoxCollider>();
		// A world map holds a button a dungeon, each given its id in the inspector: the special map
		// those of the special types, the other map the Normal ones.
		if (dialog != null && typeof(UIPopupDialog_WorldMap).IsAssignableFrom(dialog))
			foreach (string[] row in File.ReadLines(Path.Combine(_options.AssetsDir, "StageInstanceDungeon.csv")).Skip(1).Select(line => line.Split(',')))
				if ((row[1] == "Normal") != (dialog == typeof(UIPopupDialog_WorldMap_SpecialIndun)) && row[1] != "Tutorial")
					Set(Child(go, Node("Dungeon_" + row[0], typeof(UIWidget_WorldMap_DungeonInfo), typeof(Animator))).GetComponent<UIWidget_WorldMap_DungeonInfo>(), "_Indun_ID", int.Parse(row[0]));
		// The stage select lays out a group a Normal dungeon (in id order), each with a pivot holding
		// a place a stage.
		if (dialog == typeof(UIPopupDialog_StageSelect))
		{
			GameObject root = go.transform.Find("_Group_IndunList_Root").gameObject;
			foreach (string[] row in File.ReadLines(Path.Combine(_options.AssetsDir, "StageInstanceDungeon.csv")).Skip(1).Select(line => line.Split(',')).Where(row => row[1] == "Normal"))
			{
				GameObject pivot = Child(Child(root, EngineHost.BuildPrefab("Indun_" + row[0])), EngineHost.BuildPrefab("pivot"));
				for (int stage = 1; stage <= int.Parse(row[4]); stage++)
					Child(pivot, EngineHost.BuildPrefab("Stage_" + stage));
			}
		}
		EngineHost.RegisterResource(path, go);
		return go;
	}

	// ---- asset bundles ----

	// Each bundle is "<folder>.Android" holding the assets named under that folder; the bundle
	// URL ends with its export name, which may hold a folder (Character/Ship.Android).
	static AssetBundle Bundle(string url)
	{
		string name = _bundleList.bundleList.Keys.Where(key => url.EndsWith("/" + key)).OrderByDescending(key => key.Length).FirstOrDefault() ?? string.Empty;
		AssetBundle bundle;
		if (_bundles.TryGetValue(name, out bundle))
			return bundle;
		BundleInfo info;
		if (!_bundleList.TryGetValue(name, out info))
			return null;
		Dictionary<string, Object> assets = new Dictionary<string, Object>();
		foreach (string asset in info.AssetList.Keys)
		{
			string key = Path.GetFileNameWithoutExtension(asset);
			assets[key] = BundleAsset(info.FilePath, key);
		}
		return _bundles[name] = new AssetBundle(name, assets);
	}

	static Object BundleAsset(string bundle, string asset)
	{
		switch (bundle + "/" + asset)
		{
		case "DataTable.Android/DataManager":
			return DataManagerPrefab();
		case "EffectTool.Android/EffectTool":
			return Node("EffectTool", typeof(EffectDataManager));
		case "Manager.Android/GameConstData":
			return GameConstDataPrefab();
		case "Character.Android/Shadow":
			return EngineHost.BuildPrefab(asset, typeof(SpriteRenderer));
		default:
			// Background pattern data (an empty pattern), or art: a blank SmoothMoves model.
			return bundle == "BG.Android" ? Node(asset, typeof(PatternPositionerData)) : Model(asset);
		}
	}

	// The settings a battle reads: the hero-enter effect (row 1 of assets/SkillEffect.csv, which
	// the intro preloads before the lobby), move speeds, the shadow, HP bar and talk prefabs, the
	// drops, campfire and ship.
	public static GameObject GameConstDataPrefab()
	{
		GameObject go = Node("GameConstData", typeof(GameConstData));
		GameConstData data = go.GetComponent<GameConstData>();
		data.InGameEffectList.Effec_HeroEnter = 1;
		data.InGameCommonSetting.Move_KnockbackSpeed = 300;
		data.InGameCommonSetting.Move_NextWaveSpeed = 300;
		data.InGameCommonSetting.Res_ShadowCommon = "Character/Shadow";
		data.InGameCommonSetting.Res_HpBar_Hero = data.InGameCommonSetting.Res_HpBar_Monster = data.InGameCommonSetting.Res_HpBar_Monster_Boss = "UI/HpBar";
		data.UITalkInfoList.Hero_InGame = new UITalkInfoList.TalkInfo() { prefabPath = "UI/Talk" };
		// Each need-bubble says what is short.
		UITalkInfoList talks = data.UITalkInfoList;
		foreach (var (talk, line) in new[] { (talks.UI_Need_SummonerLv, "IDS_BTNNOTICE_9"), (talks.UI_Need_Coin, "IDS_Error_Text_1"), (talks.UI_Need_Ruby, "IDS_Error_Text_3"), (talks.UI_Need_HpCount, "IDS_Error_Text_5"), (talks.UI_Need_Hammer, "IDS_Error_Text_6") })
		{
			talk.prefabPath = "UI/Talk";
			talk.stringTableID = new List<string> { line };
		}
		data.CampfireSetting.Res = "InGame/Campfire";
		data.ShipSetting.Res = "InGame/Ship";
		// Coins, item boxes and hammers: blank art that flies out along plain curves.
		foreach (CoinDropAnimationData drop in new[] { data.CoinDropAnimationData_Default, data.CoinDropAnimationData_Boss, data.ItemDropAnimationData, data.HammerDropAnimationData, data.HammerAdvancedDropAnimationData })
		{
			drop.Res_Coin = drop == data.ItemDropAnimationData ? "InGame/ItemBox" : drop == data.HammerDropAnimationData || drop == data.HammerAdvancedDropAnimationData ? "InGame/Hammer" : "InGame/Coin";
			drop.StartCurveX = AnimationCurve.Linear(0, 0, 1, 1);
			drop.StartCurveY = AnimationCurve.EaseInOut(0, 0, 1, 1);
		}
		// The knock-up that the tables name (BuffState, the arcade's hits): up and back down in half a second.
		data.AirBorneActionSettingData.Add(new AirBorneActionSetting() { ID = "1", duration = 0.5f, PosTarget = new Vector2(0, 1) });
		// The damage, heal and miss numbers (assets/TextEffect.csv) rise and fade out.
		foreach (string text in new[] { "Damage", "Heal", "Avoid" })
		{
			EngineHost.RegisterResource("Text/" + text, Node(text, typeof(tk2dTextMesh)));
			data.DamageFontAnimationData.Add(new DamagedFontAnimationData() { Id = text, AlphaFrom = 1, AlphaTo = 0, MoveAnimation = AnimationCurve.Linear(0, 0, 1, 1), ScaleAnimation = AnimationCurve.Linear(0, 1, 1, 1), ColorAnimation = AnimationCurve.Linear(0, 0, 1, 1) });
		}
		// The top bar's coin and ruby gains float up as text.
		data.CoinTextEffect_CurrentDeck.prefabPath = data.RubyTextEffect_CurrentDeck.prefabPath = "Text/Money";
		EngineHost.RegisterResource("Text/Money", Node("Money", typeof(tk2dTextMesh)));
		EngineHost.RegisterResource("UI/HpBar", Node("HpBar", typeof(UIWidget_HpBar)));
		EngineHost.RegisterResource("UI/Talk", Node("Talk", typeof(UIPopupDialog_Talk), typeof(UIPanel)));
		return go;
	}

	// A model with half-second clips for the unit and skill animations, and the bones effects
	// attach to.
	static GameObject Model(string name)
	{
		GameObject go = EngineHost.BuildPrefab(name, typeof(MeshRenderer), typeof(SmoothMoves.BoneAnimation));
		Child(go, EngineHost.BuildPrefab("body"));
		Child(go, EngineHost.BuildPrefab("head"));
		go.GetComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
		SmoothMoves.BoneAnimation bone = go.GetComponent<SmoothMoves.BoneAnimation>();
		// Regen2 and Idle2: the campfire's, while the event shop is open.
		foreach (string clip in new[] { "Regen", "Idle", "Walk", "Damaged", "Death", "Win", "Stop", "Buff", "attack", "skill", "Regen2", "Idle2" })
		{
			bool loop = clip == "Idle" || clip == "Walk" || clip == "Stop" || clip == "Idle2";
			bone.mAnimation.AddClip(new AnimationClip() { length = 0.5f, wrapMode = loop ? WrapMode.Loop : WrapMode.Once }, clip);
			bone.mAnimationClips.Add(new SmoothMoves.AnimationClipSM_Lite() { animationName = clip });
		}
		return go;
	}

	static GameObject DataManagerPrefab()
	{
		GameObject go = Node("DataManager", typeof(DataManager));
		DataManager manager = go.GetComponent<DataManager>();
		foreach (string file in Directory.GetFiles(_options.AssetsDir, "*.csv"))
		{
			string name = Path.GetFileNameWithoutExtension(file);
			FieldInfo field = typeof(DataManager).GetField("Text_" + name);
			if (field != null)
				field.SetValue(manager, Pack(name, File.ReadAllText(file)));
		}
		return go;
	}

	/// <summary>
	/// A table as the bundle build packed it: the CSV's UTF-8 bytes compressed by SharpZip.
	/// </summary>
	public static TextAsset Pack(string name, string csv)
	{
		using (MemoryStream output = new MemoryStream())
		{
			SharpZip.Compression(Encoding.UTF8.GetBytes(csv), output);
			return new TextAsset(name, output.ToArray());
		}
	}

	// The managers' bundles, the art the code names (the farming ship's second part), and one
	// bundle a folder for the art paths that the tables name
	// (e.g. Character/Hero_Warrior, Effect/Hit_Normal).
	static BundleInfoList BundleList()
	{
		List<string> paths = new List<string> { "DataTable/DataManager.prefab", "EffectTool/EffectTool.prefab", "Manager/GameConstData.prefab", "Character/Shadow", "InGame/Coin", "InGame/ItemBox", "InGame/Hammer", "InGame/Campfire", "InGame/Ship", "Character/Ship/Ship2.prefab" };
		Regex artPath = new Regex(@"^[A-Za-z_][\w ]*(/[\w .]+)+$");
		foreach (string file in Directory.GetFiles(_options.AssetsDir, "*.csv"))
			foreach (string line in File.ReadLines(file).Skip(1))
				foreach (string cell in line.Split(','))
					if (artPath.IsMatch(cell.Trim('"')))
						paths.Add(cell.Trim('"'));

		BundleInfoList list = new BundleInfoList();
		foreach (string path in paths)
		{
			string bundle = Path.GetDirectoryName(path).Replace('\\', '/') + ".Android";
			BundleInfo info;
			if (!list.TryGetValue(bundle, out info))
			{
				info = new BundleInfo { FilePath = bundle, ExportFileName = bundle, Version = 1 };
				list.Add(bundle, info);
			}
			info.AssetList[Path.GetFileName(path)] = new AssetInfo(Path.GetFileName(path), default(AssetType));
		}
		return list;
	}
}
