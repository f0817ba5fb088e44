/*
 * Checks two NGUI slot widgets: each test builds a prefab through EngineHost, instantiates it,
 * calls the widget's own setters and reads the named child widgets to see what they show. The
 * Engine collection keeps these tests from running in parallel with other classes that share
 * EngineHost, and the constructor resets it before each test.
 */
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Engine")]
	public class NguiTests
	{
		public NguiTests()
		{
			EngineHost.Reset();
		}

		static T Child<T>(Component owner, string name) where T : Component
		{
			// If the prefab has no child of that name, Find returns null and the test fails with
			// an exception rather than an assertion.
			return owner.transform.Find(name).GetComponent<T>();
		}

		[Fact]
		public void ArenaResultSlot_SetsNicknameAndCoinLabels()
		{
			GameObject prefab = EngineHost.BuildPrefab("Slot", typeof(UIWidget_BattleDeck_ArenaCompleteSlot));
			GameObject go = (GameObject)Object.Instantiate(prefab);
			UIWidget_BattleDeck_ArenaCompleteSlot slot = go.GetComponent<UIWidget_BattleDeck_ArenaCompleteSlot>();

			slot.InitSlot(false, "Rival");
			slot.UpdateCoin(120, 30);

			Assert.Equal("Rival", Child<UILabel>(slot, "_Label_Nickname").text);
			Assert.Equal("30", Child<UILabel>(slot, "_Label_Coin").text);
			// The bar shows the second coin value over the first: 30 / 120 = 0.25.
			Assert.Equal(0.25f, Child<UIProgressBar>(slot, "_Progress_Outcome").value);
			Assert.False(Child<UISprite>(slot, "_Sprite_Win").gameObject.activeSelf);
		}

		[Fact]
		public void HeroSlotStars_GridLaysOutShownStarsWithoutGaps()
		{
			GameObject prefab = EngineHost.BuildPrefab("HeroSlot", typeof(UIWidget_Slot_Hero));
			UIWidget_Slot_Hero slot = ((GameObject)Object.Instantiate(prefab)).GetComponent<UIWidget_Slot_Hero>();
			GameObject root = slot.transform.Find("_EnchantStarRoot").gameObject;
			// With a 30-unit cell, the three shown stars are expected at x = 0, 30 and 60.
			root.AddComponent<UIGrid>().cellWidth = 30f;
			GameObject template = new GameObject("Star");
			template.AddComponent<UISprite>();
			template.transform.parent = root.transform;

			// Awake 3 shows three of the five stars, the first one lit.
			slot.UpdateEnchantStar(1, 3);

			Assert.False(template.activeSelf);
			Assert.Equal("star_b_1", slot._EnchantStar[0].spriteName);
			Assert.Equal("star_dim", slot._EnchantStar[2].spriteName);
			Assert.False(slot._EnchantStar[3].gameObject.activeSelf);
			for (int i = 0; i < 3; ++i)
				Assert.Equal(30f * i, slot._EnchantStar[i].transform.localPosition.x);
		}
	}
}
