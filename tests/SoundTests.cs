/*
 * Checks that sound effect requests reach the recording audio host with the expected cue sheet,
 * cue and volume, and that the game logs no errors along the way. Each test gets a fresh World,
 * then a resident sound object that carries the sound, SE and BGM managers. The options test also
 * opens HomeConfig through the UI manager and wires its sliders by hand, as its prefab would.
 */
using Framework;
using Framework.sound;
using Telrorex;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SoundTests : World
	{
		public SoundTests()
		{
			// The base World constructor runs first, so the engine and audio host are reset before
			// these managers are created.
			bootSound();
		}

		/// <summary>The resident sound object of the boot scene.</summary>
		static void bootSound()
		{
			GameObject sound = new GameObject("Sound");
			// DontDestroyOnLoad keeps the sound object alive across scene loads, as a boot-scene
			// resident would be.
			Object.DontDestroyOnLoad(sound);
			sound.AddComponent<SoundManager>();
			sound.AddComponent<Telrorex.SeManager>();
			sound.AddComponent<BgmManager>();
		}

		[Fact]
		public void SeIdNamePlaysItsCueFromTheTable()
		{
			PlaySE button = new GameObject("button").AddComponent<PlaySE>();
			button.SeReq("gacha_audition_box_appear");

			// Exactly one voice must be recorded: the SE name maps to the se_gacha sheet, and its
			// cue name gains the se_ prefix.
			CriAtomHost.Voice voice = Assert.Single(CriAtomHost.Voices);
			Assert.Equal("se_gacha", voice.CueSheetName);
			Assert.Equal("se_gacha_audition_box_appear", voice.CueName);
			Assert.Empty(errors);
		}

		[Fact]
		public void NamesWithoutACueAndDisabledPlayersPlayNothing()
		{
			PlaySE button = new GameObject("button").AddComponent<PlaySE>();
			button.SeReq("no_such_se");
			button.SeReq("109");
			button.SeReq("None");
			// After the component is disabled, the request for sys_ok must also record no voice.
			button.enabled = false;
			button.SeReq("sys_ok");

			Assert.Empty(CriAtomHost.Voices);
			Assert.Empty(errors);
		}

		[Fact]
		public void TheSeSliderPlaysItsPreviewAtTheNewVolume()
		{
			EngineHost.RegisterPrefab("HomeConfig", typeof(HomeConfig));
			HomeConfig config = openOptions();
			// With 11 steps the slider runs from 0 to 10, so a value of 0.3 is expected to show as
			// the label 3 and to play the preview at volume 0.3.
			slider(config, "_se").value = 0.3f;
			Assert.Equal("3", config.transform.Find("_seLabel").GetComponent<UILabel>().text);
			// Only the last recorded voice is checked, so any sounds from opening the screen are
			// ignored.
			CriAtomHost.Voice preview = CriAtomHost.Voices[CriAtomHost.Voices.Count - 1];
			Assert.Equal("se_sys_select", preview.CueName);
			Assert.Equal(0.3f, preview.Volume);
			Assert.Empty(errors);
		}

		/// <summary>The options screen opened over home, its volume sliders (11 steps) wired to it as its prefab has them.</summary>
		static HomeConfig openOptions()
		{
			FrameworkTests.residentUiManager(true).AddComponent<TelrorexComm>();
			UiHandle handle = Framework.UiManager.CommandReq(Framework.UiManager.eCommand.Open, EngineHost.Placeholder("HomeConfig"));
			HomeConfig config = (HomeConfig)handle.Instance;
			foreach (var (name, onChange) in new (string, EventDelegate.Callback)[] { ("_bgm", config.OnChangeBGMSlider), ("_se", config.OnChangeSESlider) })
			{
				UISlider bar = slider(config, name);
				bar.numberOfSteps = 11;
				bar.onChange.Add(new EventDelegate(onChange));
			}
			// Opening is asynchronous, so the engine is stepped until the screen reports Opened,
			// with a limit of 100.
			Assert.True(EngineHost.RunUntil(() => config.Opened, 100));
			return config;
		}

		static UISlider slider(HomeConfig in_config, string in_name)
		{
			return in_config.transform.Find(in_name).GetComponent<UISlider>();
		}

		public override void Dispose()
		{
			base.Dispose();
			NetworkContext.baseURL = null;
		}
	}
}
