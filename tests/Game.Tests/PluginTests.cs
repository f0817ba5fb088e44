/*
 * Runs the game's purchase and auto-scroll code against GoogleIAB and the engine host. Purchase
 * calls the controller's Init and then PurchasePackage, and hands back whatever the callbacks set.
 * The scroll test steps frames and samples the layer's current speed.
 */
using InGame;
using UnityEngine;
using UnityLibrary.InAppBilling;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Project code that runs through the plug-in stand-ins: in-app billing (GooglePurchaseController
	/// over Prime31's GoogleIAB) and a HOTween-driven behaviour (PatternPositioner's auto-scroll).
	/// </summary>
	[Collection("Engine")]
	public class PluginTests
	{
		public PluginTests()
		{
			EngineHost.Reset();
			// The purchase flag is static, so each test starts with purchases failing unless it
			// sets the flag itself.
			GoogleIAB.StandInPurchaseSucceeds = false;
		}

		static void Purchase(string productId, out PurchaseResult paid, out string failure)
		{
			PurchaseResult success = null;
			string error = null;
			bool initialized = false;
			AbstractPurchaseController.Instance.Init(() => initialized = true, msg => error = "init: " + msg);
			// Init must report success before it returns. The purchase results are likewise read
			// as soon as PurchasePackage returns.
			Assert.True(initialized);
			AbstractPurchaseController.Instance.PurchasePackage(new PurchasePackage { ProductId = productId },
				result => success = result, msg => error = msg);
			paid = success;
			failure = error;
		}

		[Fact]
		public void PurchasePackage_EndsInTheFailureCallback_WhenTheStoreIsNotPaid()
		{
			Purchase("ruby_100", out PurchaseResult paid, out string failure);

			Assert.Null(paid);
			Assert.Contains("ruby_100", failure);
		}

		[Fact]
		public void PurchasePackage_HandsOnTheStorePurchase_WhenTheStorePays()
		{
			GoogleIAB.StandInPurchaseSucceeds = true;
			// The finally restores the static flag even when an assert fails, so later tests in
			// the collection still see failing purchases.
			try
			{
				Purchase("ruby_100", out PurchaseResult paid, out string failure);

				Assert.Null(failure);
				Assert.Equal("ruby_100", paid.productId);
				Assert.False(string.IsNullOrEmpty(paid.orderId));
			}
			finally
			{
				GoogleIAB.StandInPurchaseSucceeds = false;
			}
		}

		[Fact]
		public void AutoScroll_EasesTheSpeedUpAndDown_OverTheSmoothTime()
		{
			PatternPositioner_PrefabList layer = new GameObject("Layer").AddComponent<PatternPositioner_PrefabList>();
			layer.SetData(new PatternPositionerData.Data { autoScrollSpeed = 60f });

			layer.StartAutoScroll(1f);
			EngineHost.Step((int)(0.5f / EngineHost.FrameTime));
			// Half of the 1 s smooth time should give about half the target of 60, hence the range
			// of 20 to 40.
			Assert.InRange(layer._currentScrollSpeed, 20f, 40f);
			// After 1.1 s in all, the ease is over and the speed sits exactly at 60.
			EngineHost.Step((int)(0.6f / EngineHost.FrameTime));
			Assert.Equal(60f, layer._currentScrollSpeed);

			layer.StopAutoScroll(0.5f);
			EngineHost.Step((int)(0.6f / EngineHost.FrameTime));
			Assert.Equal(0f, layer._currentScrollSpeed);
		}
	}
}
