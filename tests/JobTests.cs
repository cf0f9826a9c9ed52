// A test a job of the game, through the example's scenes and commands, then the rules the
// jobs rest on.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	/// <summary>
	/// Prefixes for Click: the component's type name, then the method, with any argument to follow.
	/// </summary>
	const string Menu = "click MenuHandlerMainMenu ", Stage = "click MenuHandlerGameplay ";
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so this resets the static state that every test
	/// uses: console output, saved prefs, time scale, volume, the running flag, the ad flags and
	/// the scene table. Because all tests share that state, the assembly runs them one at a time.
	/// </summary>
	public JobTests() {
		Console.SetOut(output);
		PlayerPrefs.values.Clear();
		(Time.timeScale, AudioListener.volume, PlayerLoop.running) = (1, 1, true);
		(Advertisement.isSupported, Advertisement.isInitialized) = (true, false);
		AdmobAd.Instance().interstitialLoaded = false;
		Program.AddScenes();
	}

	/// <summary>
	/// Unlike Program.Main, one frame runs right after loading, so every Start has run before the
	/// test looks.
	/// </summary>
	static void Load(int level) {
		PlayerLoop.Load(level);
		PlayerLoop.Frame();
	}

	static void Do(params string[] commands) {
		foreach (string command in commands)
			Program.Command(command);
	}

	static GameObject Find(string name) { return Program.Find(name); }
	static bool Shown(string name) { return Find(name).activeSelf; }
	static string Icon() { return Find("SoundIcon").GetComponent<Image>().sprite.name; }
	/// <summary>
	/// Gives the stiffness and oil-mark flag of each wheel under the first active Player, in
	/// creation order, Wheel0 to Wheel3.
	/// </summary>
	static (float, bool)[] Wheels() {
		return Array.ConvertAll(GameObject.FindGameObjectWithTag("Player").GetComponentsInChildren<WheelCollider>(),
			w => (w.sidewaysFriction.stiffness, w.GetComponent<RCCWheelSkidmarks>().oilMarks));
	}

	[Fact]
	public void LoadingScreenShowsAUnityAdThenTheMenu() {
		// Starting at time scale 0 shows that Loading's Start sets it back to 1.
		Time.timeScale = 0;
		Load(0);
		Assert.True(Time.timeScale == 1 && Advertisement.isInitialized && AdmobAd.Instance().interstitialLoaded);
		// "wait 0.1" is 6 frames, so 0.14 s have run since the load: the ad is shown but the level
		// is still 0. After 26 more frames, 0.66 s in all, the menu is loaded.
		Do("wait 0.1");
		Assert.Contains("Unity ad shown", output.ToString());
		Assert.Equal(0, Application.loadedLevel);
		Do("wait 0.5");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LoadingScreenFallsBackToAdmobAndReloadsIt() {
		// With Unity Ads unsupported, Loading falls back to AdMob. Showing clears the loaded flag,
		// so a true flag afterwards means the interstitial was loaded again.
		Advertisement.isSupported = false;
		Load(0);
		Do("wait 0.1");
		Assert.Contains("AdMob interstitial shown", output.ToString());
		Assert.True(AdmobAd.Instance().interstitialLoaded);
	}

	[Fact]
	public void MenuStartStoresDefaultsThenRestoresSavedSound() {
		Time.timeScale = 0;
		Load(1);
		Assert.True(Advertisement.isInitialized && Time.timeScale == 1 && Application.targetFrameRate == 50);
		Assert.True(PlayerPrefs.HasKey("PlayerCoins") && PlayerPrefs.GetInt("PlayerVolume") == 1);
		// Prefs survive Load, so the rebuilt menu's Start finds PlayerVolume 0 and mutes.
		PlayerPrefs.SetInt("PlayerVolume", 0);
		Load(1);
		Assert.Equal((0f, "SoundOff"), (AudioListener.volume, Icon()));
	}

	[Fact]
	public void CoinsLabelFollowsPlayerCoins() {
		Load(1);
		PlayerPrefs.SetInt("PlayerCoins", 200);
		PlayerLoop.Frame();
		Assert.Equal("200", Find("CoinsLabel").GetComponent<Text>().text);
	}

	[Fact]
	public void PanelsShowOneAndOptionsAndGraphicsExcludeEachOther() {
		Load(1);
		Do(Menu + "EnableMenu loadingMenu", Menu + "EnableMenu getCoinsMenu");
		Assert.True(Shown("getCoinsMenu") && !Shown("entranceMenu") && !Shown("loadingMenu"));
		Do(Menu + "OptionsMenu", Menu + "GraphicsMenu");
		Assert.True(Shown("graphicsMenu") && !Shown("optionsMenu"));
		Do(Menu + "OptionsMenu");
		Assert.True(Shown("optionsMenu") && !Shown("graphicsMenu"));
		Do(Menu + "OptionsMenu", Menu + "DisableBackground");
		Assert.False(Shown("optionsMenu") || Shown("backgroundMenu"));
		Do(Menu + "EnableBackground");
		Assert.True(Shown("backgroundMenu"));
	}

	[Theory]
	[InlineData(1, Menu)]
	[InlineData(2, Stage)]
	public void SoundPressesFlipPrefsVolumeAndIcon(int level, string handler) {
		// Loading the menu first lets its Start store PlayerVolume 1, so in both scenes the first
		// press turns sound off and the second turns it back on.
		Load(1);
		Load(level);
		Do(handler + "EnableSound");
		Assert.Equal((0, 0f, "SoundOff"), (PlayerPrefs.GetInt("PlayerVolume"), AudioListener.volume, Icon()));
		Do(handler + "EnableSound");
		Assert.Equal((1, 1f, "SoundOn"), (PlayerPrefs.GetInt("PlayerVolume"), AudioListener.volume, Icon()));
	}

	[Fact]
	public void ShowroomShowsTheSelectedCarAlsoAfterAReload() {
		Load(1);
		Do(Menu + "ShowroomMenu");
		Load(1);
		// The text "2" is converted to an int for SelectCar. The showroom then shows only Car2,
		// and a second ShowroomMenu press hides the panel.
		Do(Menu + "SelectCar 2", Menu + "ShowroomMenu");
		Assert.True(Shown("showroom") && Shown("Car2") && !Shown("Car0") && !Shown("Car1"));
		Do(Menu + "ShowroomMenu");
		Assert.False(Shown("showroom"));
	}

	[Fact]
	public void OrbitCameraCirclesItsTarget() {
		Load(1);
		// After 26 frames the camera must sit 10 units, to 3 decimals, from the Showroom at the
		// origin. Its yaw must grow by at least a degree over the next 0.52 s and stay below 90.
		Do(Menu + "ShowroomMenu", "wait 0.5");
		Transform camera = Find("Camera").transform;
		float turned = camera.eulerAngles.y;
		Do("wait 0.5");
		Vector3 p = camera.position;
		Assert.Equal(10, MathF.Sqrt(p.x * p.x + p.y * p.y + p.z * p.z), 3);
		Assert.InRange(camera.eulerAngles.y, turned + 1, 90);
	}

	[Fact]
	public void StartSceneLoadsTheStageWithTheChosenCarAtTheSpawnPoint() {
		Load(1);
		Do(Menu + "SelectCar 1", Menu + "SelectScene Parking", Menu + "StartScene", "wait 1");
		Assert.Contains("Unity ad shown", output.ToString());
		Do("wait 3.1");
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(Shown("Vehicle1") && !Shown("Vehicle0") && !Shown("Vehicle2"));
		Assert.Equal(Find("SpawnPoint").transform.position, Find("Vehicle1").transform.position);
	}

	[Fact]
	public void StartSceneLoadsAfterFourSecondsWithoutAnAd() {
		Advertisement.isSupported = false;
		Load(1);
		// SelectScene, StartScene and the wait give 198 frames, about 3.96 s, with the menu still
		// loaded. 11 more frames, about 4.18 s in all, bring in FreeRide, index 2.
		Do(Menu + "SelectScene FreeRide", Menu + "StartScene", "wait 3.9");
		Assert.Equal(1, Application.loadedLevel);
		Do("wait 0.2");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void GraphicsButtonsSetQualityLevels() {
		Load(1);
		Do(Menu + "MedGraphics");
		// Medium, high and low map to quality levels 3, 5 and 0.
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Do(Menu + "HighGraphics");
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Do(Menu + "LowGraphics");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void OnlyASuccessfulGrantAddsCoins() {
		Load(1);
		PlayerPrefs.SetInt("PlayerCoins", 200);
		// From 200 to 1700: the granted reward adds 1500 and the refused one adds nothing.
		Do(Menu + "EarnVirtualItem true", Menu + "EarnVirtualItem false");
		Assert.Equal(1700, PlayerPrefs.GetInt("PlayerCoins"));
	}

	[Fact]
	public void ExitQuits() {
		Load(1);
		Do(Menu + "Exit");
		Assert.False(PlayerLoop.running);
	}

	[Fact]
	public void StageStartSetsSpeedAndRestoresSavedSound() {
		PlayerPrefs.SetInt("PlayerVolume", 0);
		Load(2);
		Assert.True(Advertisement.isInitialized);
		// The stage's Start sets a time scale of 1.2, so every later stage frame advances scaled
		// time by 0.024 s.
		Assert.Equal((1.2f, 0f, "SoundOff"), (Time.timeScale, AudioListener.volume, Icon()));
	}

	[Fact]
	public void PauseStopsTimeAndSoundsButMusic() {
		Load(2);
		AudioSource engine = Find("EngineSound").GetComponent<AudioSource>(), music = Find("Music").GetComponent<AudioSource>();
		Do(Stage + "OptionsMenu");
		// Pausing sets time scale 0 and disables the engine source but leaves the
		// Soundtracks-marked music enabled; closing restores 1.2.
		Assert.Equal((true, 0f, false, true), (Shown("optionsMenu"), Time.timeScale, engine.enabled, music.enabled));
		Do(Stage + "OptionsMenu");
		Assert.Equal((false, 1.2f, true, true), (Shown("optionsMenu"), Time.timeScale, engine.enabled, music.enabled));
		Do(Stage + "OptionsMenu", Stage + "EnableMenu gameoverCanvas");
		Assert.True(Shown("gameoverCanvas") && !Shown("optionsMenu"));
	}

	[Fact]
	public void ResetCarPutsThePlayerBackAtTheSpawnPoint() {
		Load(2);
		Transform car = GameObject.FindGameObjectWithTag("Player").transform, spawn = Find("SpawnPoint").transform;
		(car.position, car.rotation) = (new Vector3(5, 0, 5), Quaternion.Euler(0, 0, 0));
		Do(Stage + "ResetCar");
		Assert.Equal((spawn.position, spawn.rotation), (car.position, car.rotation));
	}

	[Fact]
	public void RestartLoadsTheStageAgainFresh() {
		Load(3);
		Do(Stage + "OptionsMenu");
		// The reference outlives the reload: Load marks the old objects unloaded, so it then tests
		// false, while the new scene's optionsMenu starts hidden.
		GameObject options = Find("optionsMenu");
		Do(Stage + "RestartScene");
		Assert.True(Application.loadedLevel == 3 && !options && !Shown("optionsMenu"));
	}

	[Fact]
	public void MainMenuButtonShowsAnAdAndLoadsTheMenu() {
		Load(2);
		Do(Stage + "MainMenu");
		Assert.Contains("Unity ad shown", output.ToString());
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void OilSlickSpinsThePlayerAndTakesGripFor2Seconds() {
		Load(2);
		// At 0.024 s of scaled time per stage frame, the enter and wait commands make 77 frames,
		// about 1.85 s, during which the spin torque and the oily 0.25-stiffness wheels remain. 26
		// more frames reach about 2.47 s, when grip is back.
		Do("enter OilSlick", "wait 1.5");
		Assert.Equal(100000, GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().torque.y);
		Assert.Equal(new[] { (0.25f, true), (0.25f, true), (0.25f, true), (0.25f, true) }, Wheels());
		Do("wait 0.5");
		Assert.Equal(new[] { (1f, false), (1f, false), (1f, false), (1f, false) }, Wheels());
		// Overlapping entries must not leave grip lost: the last entry is followed by 102 frames,
		// about 2.45 s of scaled time.
		Do("enter OilSlick", "enter OilSlick", "wait 1", "enter OilSlick", "wait 2");
		Assert.All(Wheels(), w => Assert.Equal((1f, false), w));
	}

	[Fact]
	public void OilSlickIgnoresOtherLayers() {
		Load(2);
		// Moving the Player to layer 0, "Default", makes the slick ignore it.
		GameObject.FindGameObjectWithTag("Player").layer = LayerMask.NameToLayer("Default");
		Do("enter OilSlick");
		Assert.Equal(new[] { (1f, false), (1f, false), (1f, false), (1f, false) }, Wheels());
	}

	[Fact]
	public void CoinsTotalShowsEvenBeforeStart() {
		// Loads without a frame, so the click reaches DisplayTotal before any Start. The command's
		// own frame then runs Start, and the text still reads 300.
		PlayerLoop.Load(2);
		Do("click DisplayTotal Display 300");
		Assert.Equal("300", Find("CoinsTotal").GetComponent<Text>().text);
	}

	[Fact]
	public void LikeGameOpensTheStoreLinks() {
		Load(1);
		Do("click LikeGame RateUs", "click LikeGame DesertJeep");
		Assert.Contains("https://apps.example/us/developer/sample-studio/id0000000001", output.ToString());
		Assert.Contains("https://apps.example/us/app/sample-game/id0000000002?mt=8", output.ToString());
	}

	[Fact]
	public void ButtonSoundsPlayTheirClips() {
		Load(1);
		// The source took its object's name, so PlayOneShot prints SoundSystem followed by each
		// clip's name, in click order.
		Do("click SoundSystem PlayClick", "click SoundSystem PlaySwipe");
		Assert.EndsWith("SoundSystem plays Click\nSoundSystem plays Swipe\n", output.ToString());
	}
}
