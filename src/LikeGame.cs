/*
 * Public handlers open fixed web addresses through Application.OpenURL, while Start and Update are
 * empty.
 */
using UnityEngine;

public class LikeGame : MonoBehaviour
{
	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    public void RateUs()
    {
        Application.OpenURL("https://apps.example/us/developer/sample-studio/id0000000001");
    }

    public void DesertJeep()
    {
        Application.OpenURL("https://apps.example/us/app/sample-game/id0000000002?mt=8");
    }
}
