using UnityEngine;

public class GameTable : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		
    }

}
