using UI;
using UnityEngine;
using UnityLibrary.Log;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The project's own singletons and coroutines on the engine stand-in: Singleton/SingletonNew
	/// creation through AddComponent, and UIScreenFadeInOut's fades (coroutines over frames,
	/// WaitForSeconds, a scene load that the fader survives).
	/// </summary>
	[Collection("Engine")]
	public class EngineTests
	{
		public EngineTests()
		{
			EngineHost.Reset();
		}

		[Fact]
		public void SingletonCreateInstanceRunsAwakeAndOnInstanceCreated()
		{
			Utility.Singleton<UnityLogManager>.CreateInstance();

			// OnInstanceCreated registered the log callback inside AddComponent.
			Debug.Log("first line");
			Assert.Contains(UnityLogManager.Instance.Lines, l => l.text == "first line");

			UnityLogManager.DestroyInstance();
			Assert.Null(UnityLogManager.Instance);
		}

		[Fact]
		public void SingletonNewInstanceCreatesTheObjectOnce()
		{
			UIScreenFadeInOut first = UIScreenFadeInOut.Instance;
			UIScreenFadeInOut second = UIScreenFadeInOut.Instance;

			Assert.Same(first, second);
			Assert.Single(Object.FindObjectsOfType<UIScreenFadeInOut>());
			Assert.NotNull(first.guiTexture.texture);
		}

		[Fact]
		public void FadeCoroutineResumesOnLaterFrames()
		{
			UIScreenFadeInOut fader = UIScreenFadeInOut.Instance;
			fader.SetColor(Color.clear);
			bool done = false;

			fader.Fade(Color.black, 1f, () => done = true);
			EngineHost.Step(10);
			Assert.False(done);
			Assert.InRange(fader.guiTexture.color.a, 0.1f, 0.9f);

			Assert.True(EngineHost.RunUntil(() => done, 60));
			Assert.Equal(Color.black, fader.guiTexture.color);
		}

		[Fact]
		public void FadeInOutLoadSceneWaitsForSecondsAndSurvivesTheLoad()
		{
			UIScreenFadeInOut fader = UIScreenFadeInOut.Instance;
			GameObject oldRoot = new GameObject("OldSceneRoot");
			bool built = false;
			EngineHost.RegisterScene("Scene_Next", () => built = true);

			fader.FadeInOutLoadScene(2f, "Scene_Next");
			Assert.True(EngineHost.RunUntil(() => built, 60));
			Assert.Equal("Scene_Next", Application.loadedLevelName);
			Assert.True(oldRoot == null);
			Assert.True(fader != null);

			// The second fade waited 1 s and runs 2 s more, back to clear.
			Assert.True(EngineHost.RunUntil(() => fader.guiTexture.color == Color.clear, 100));
			Assert.InRange(Time.time, 2.9f, 3.2f);
		}
	}
}
