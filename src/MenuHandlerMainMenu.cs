/*
 * Drives the main menu. Start sets up the ad service, resets timeScale to 1, caps the frame rate
 * at 50 and seeds the PlayerCoins and PlayerVolume preferences. Buttons switch panels, toggle the
 * options and graphics panels against each other, set sound and quality, and store the chosen car
 * index and scene name in PlayerPrefs. StartScene reads the stored scene name, and the Loading
 * coroutine offers an ad before loading it. Update keeps the coin label matched to the saved total
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;

public class MenuHandlerMainMenu : MonoBehaviour {
	
	private string selectedLevelName;
	private static MenuHandlerMainMenu _Instance;
	public Text coinsLabel;
	public GameObject backgroundMenu;
	public GameObject entranceMenu,optionsMenu,graphicsMenu,gameTypeMenu,selectVehicleMenu,showroom,freeRideStagesMenu,parkingStagesMenu,getCoinsMenu,loadingMenu;
	public bool optionsMenuOn,graphicsMenuOn,showroomMenuOn,soundsOn;
	public Image soundSprite;
	public Sprite soundsONSprite,soundsOFFSprite;
	public AudioSource musicSource;

	public static MenuHandlerMainMenu Instance { 
		
		get { 
			
			if (_Instance == null)
				_Instance = GameObject.FindObjectOfType<MenuHandlerMainMenu>();
			
			return _Instance; 
		} 
	}
	
	/// <summary>
	/// Read from PlayerPrefs on each access, so it always shows the latest saved total; a missing
	/// key reads as 0.
	/// </summary>
	public int playerCoins {
		
		get { return PlayerPrefs.GetInt("PlayerCoins"); }
	}
	
	// Use this for initialization
	void Start () {

		if(Advertisement.isSupported)
		{
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		}
		else
		{
			
			Debug.Log("Platform not supported");
		}
		Time.timeScale = 1;
		Application.targetFrameRate = 50;

		if(!PlayerPrefs.HasKey("PlayerCoins")){
			
			PlayerPrefs.SetInt("PlayerCoins",0);
		}
		// On first launch the volume key is written as 1, so later reads here and in the gameplay
		// handler find it. The listener volume and icon are left as the scene set them.
		if(!PlayerPrefs.HasKey("PlayerVolume")){
			
			PlayerPrefs.SetInt("PlayerVolume",1);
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
	
	void Update(){
		
		DisplayingGUI ();
	}
	
	
	/// <summary>
	/// Hides each listed panel, then shows activeMenu, which must not be null. The showroom and
	/// background are not in the list, so they keep their state.
	/// </summary>
	public void EnableMenu(GameObject activeMenu){
		
		entranceMenu.SetActive (false);
		optionsMenu.SetActive (false);
		graphicsMenu.SetActive (false);
		gameTypeMenu.SetActive (false);
		selectVehicleMenu.SetActive (false);
		freeRideStagesMenu.SetActive (false);
		parkingStagesMenu.SetActive (false);
		getCoinsMenu.SetActive (false);
		loadingMenu.SetActive(false);
		activeMenu.SetActive (true);
	}
	
	/// <summary>
	/// Opening options closes graphics and GraphicsMenu does the reverse, so at most one of the two
	/// is open when they change through these methods.
	/// </summary>
	public void OptionsMenu() {
		
		if(!optionsMenuOn){

			optionsMenu.SetActive (true);
			optionsMenuOn = true;
			graphicsMenu.SetActive (false);
			graphicsMenuOn = false;
		}
		
		else {
			
			optionsMenu.SetActive (false);
			optionsMenuOn = false;
		}
	}
	
	public void GraphicsMenu() {
		
		if(!graphicsMenuOn){
			
			graphicsMenu.SetActive (true);
			graphicsMenuOn = true;
			optionsMenu.SetActive (false);
			optionsMenuOn = false;
		}
		
		else {
			
			graphicsMenu.SetActive (false);
			graphicsMenuOn = false;
		}
	}
	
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
	
	public void EnableBackground(){
		
		backgroundMenu.SetActive (true);
	}
	
	public void DisableBackground(){
		
		backgroundMenu.SetActive (false);
	}
	
	/// <summary>
	/// Opening also asks Showroom to spawn a car; closing only hides the panel.
	/// </summary>
	public void ShowroomMenu() {
		
		if(!showroomMenuOn){

			showroom.SetActive (true);
			showroomMenuOn = true;
			Showroom.Instance.SpawnCar();
		}
		
		else {
			
			showroom.SetActive (false);
			showroomMenuOn = false;
		}
	}
	
	public void SelectCar(int carIndex){
		
		PlayerPrefs.SetInt("CarIndex",carIndex);
	}
	
	public void SelectScene(string sceneName){
		
		PlayerPrefs.SetString("SceneIndex",sceneName);
	}
	
	public void StartScene(){
		
		// The name is read at call time, so the last SelectScene call decides which scene loads.
		selectedLevelName = PlayerPrefs.GetString("SceneIndex");
		StartCoroutine("Loading");
	}
	
	public void DisplayingGUI(){
		
		// Compares strings so the text is reassigned only when the total changes, for example from
		// 200 to 1700 after EarnVirtualItem.
		if(coinsLabel.text != playerCoins.ToString()){
			
			coinsLabel.text = playerCoins.ToString();
		}
		
	}
	
	public void LowGraphics(){
		
		// The argument is an index into the project's Quality Settings list.
		QualitySettings.SetQualityLevel(0);
	}
	
	public void MedGraphics(){
		
		QualitySettings.SetQualityLevel(3);
	}
	
	public void HighGraphics(){
		
		QualitySettings.SetQualityLevel(5);
	}
	
	public void EarnVirtualItem(bool successful){
		
		// Only a successful result pays out, adding 1500 to the saved total; a failed one changes
		// nothing.
		if(successful){
			
			PlayerPrefs.SetInt("PlayerCoins",(playerCoins + 1500));
		}
		
		else {
			
		}
	}

	public void Exit(){
		
		Application.Quit();
	}
	
	IEnumerator Loading(){
		
		// WaitForSeconds runs on scaled time, and Start set timeScale to 1, so the whole wait is
		// about 4 seconds: 1 second before the ad check and 3 after it.
		yield return new WaitForSeconds(1);

		if(Advertisement.IsReady()){
			
			Advertisement.Show();
		}
		yield return new WaitForSeconds(3);
		Application.LoadLevel(selectedLevelName);
	}	
}
