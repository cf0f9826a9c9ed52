using UnityEngine;

// A stage's spawn point: MenuHandlerGameplay.ResetCar puts the Player back here.
public class SceneVehicleSpawner : MonoBehaviour {
	
	public GameObject[] vehicles;
	
	void Start () {
		
		int carIndex = PlayerPrefs.GetInt("CarIndex");
		for(int i = 0; i < vehicles.Length; i++){
			
			vehicles[i].SetActive(i == carIndex);
		}
		vehicles[carIndex].transform.position = transform.position;
		vehicles[carIndex].transform.rotation = transform.rotation;
	}
}
