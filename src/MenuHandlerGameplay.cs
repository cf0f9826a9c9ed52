/*
 * Runs the in-race UI. On start it requests an interstitial, sets up the ad service, speeds the
 * game clock to 1.2 and restores the saved sound state from the PlayerVolume preference. UI
 * buttons then call the public methods to pause through the options menu, toggle sound, move the
 * player car back to the spawner, reload the scene or go to scene 1. Start and the pause toggle
 * share Time.timeScale, and resuming restores 1.2 rather than 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MenuHandlerGameplay : MonoBehaviour {
		
	private static MenuHandlerGameplay _Instance;
	public Slider totalEnergyBar;
	public Text totalPointsLabel;
	public Text HighScoreText;
	public Animator overSpeedBar;
	public GameObject gameplayCanvas,gameoverCanvas;
	public AudioClip batterySFX,coinsSFX,lowBatterySFX;
	public GameObject optionsMenu;
	public Image soundSprite;
	public Sprite soundsONSprite,soundsOFFSprite;
	public bool optionsMenuOn,soundsOn;

	/// <summary>
	/// Finds the first MenuHandlerGameplay in the scene on first access and caches it; it stays
	/// null if none exists.
	/// </summary>
	public static MenuHandlerGameplay Instance {
		
		get { 
		
			if (_Instance == null)
				_Instance = GameObject.FindObjectOfType<MenuHandlerGameplay>();
			
			return _Instance;
		}
	}
	// Use this for initialization
	void Start () {

		AdmobAd.Instance ().LoadInterstitialAd (true);
		if(Advertisement.isSupported)
		{
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		}
		else
		{
			
			Debug.Log("Platform not supported");
		}
		Time.timeScale = 1.2f;

		// With no saved key, sound counts as on, but the listener volume and icon are left as the
		// scene set them and nothing is written.
		if(!PlayerPrefs.HasKey("PlayerVolume")){
			
			soundsOn = true;
		}
		else if(PlayerPrefs.GetInt("PlayerVolume") == 0){
			
			AudioListener.volume = 0;
			soundSprite.sprite = soundsOFFSprite;
			soundsOn = false;
		}
		else {
			
			AudioListener.volume = 1;
			soundSprite.sprite = soundsONSprite;
			soundsOn = true;
		}
	}
	/// <summary>
	/// Only optionsMenu is hidden before activeMenu is shown, so passing null just hides the
	/// options menu.
	/// </summary>
	public void EnableMenu(GameObject activeMenu){
		
		if(activeMenu == null){
			
			optionsMenu.SetActive(false);
		}
		else {
			
			optionsMenu.SetActive(false);
			activeMenu.SetActive(true);
		}
	}
	/// <summary>
	/// Pausing sets timeScale to 0 and disables every AudioSource without a Soundtracks component,
	/// so music keeps playing. Resuming re-enables those same sources and sets the clock back to
	/// 1.2.
	/// </summary>
	public void OptionsMenu() {
		
		AudioSource[] musicSources = FindObjectsOfType<AudioSource>();
		
		if(!optionsMenuOn){
			
			EnableMenu(optionsMenu);
			Time.timeScale = 0;
			optionsMenuOn = true;
			
			foreach(AudioSource source in musicSources){
				
				if(source.GetComponent<Soundtracks>() == null){
					
					source.enabled = false;
				}		
			}
		}
		else {
			
			EnableMenu(null);
			Time.timeScale = 1.2f;
			optionsMenu.SetActive (false);
			optionsMenuOn = false;
			
			foreach(AudioSource source in musicSources){
				
				if(source.GetComponent<Soundtracks>() == null){
					
					source.enabled = true;
				}		
			}
		}		
	}
	/// <summary>
	/// A missing key reads as 0, so the first toggle turns sound on and saves 1.
	/// </summary>
	public void EnableSound() {
		
		if(PlayerPrefs.GetInt("PlayerVolume") == 0){
			
			PlayerPrefs.SetInt("PlayerVolume",1);
			AudioListener.volume = 1;
			soundSprite.sprite = soundsONSprite;
			soundsOn = true;
		}
		else {
			
			PlayerPrefs.SetInt("PlayerVolume",0);
			AudioListener.volume = 0;
			soundSprite.sprite = soundsOFFSprite;
			soundsOn = false;
		}
	}
	public void ResetCar(){
		
		// Needs both a SceneVehicleSpawner and a Player-tagged object in the scene; if either is
		// absent, this method throws a NullReferenceException.
		SceneVehicleSpawner theSpawnPoint = GameObject.FindObjectOfType<SceneVehicleSpawner>();
		GameObject.FindGameObjectWithTag("Player").transform.position = theSpawnPoint.transform.position;
		GameObject.FindGameObjectWithTag("Player").transform.rotation = theSpawnPoint.transform.rotation;
	}
	public void RestartScene(){
		
		Application.LoadLevel(Application.loadedLevel);
	}
	public void MainMenu(){
		
		// The ad is shown only if one is ready, and scene 1 loads in the same call either way.
		if(Advertisement.IsReady()){
			
			Advertisement.Show();
		}
		Application.LoadLevel(1);
	}
}
