using UnityEngine;

public class Showroom : MonoBehaviour {
	
	private static Showroom _Instance;
	public GameObject[] cars;
	
	public static Showroom Instance { 
		
		get { 
			
			if (_Instance == null)
				_Instance = GameObject.FindObjectOfType<Showroom>();
			
			return _Instance; 
		} 
	}
	
	// Shows the car that MenuHandlerMainMenu.SelectCar stored and hides the rest.
	public void SpawnCar(){
		
		for(int i = 0; i < cars.Length; i++){
			
			cars[i].SetActive(i == PlayerPrefs.GetInt("CarIndex"));
		}
	}
}
