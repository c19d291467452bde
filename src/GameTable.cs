using UnityEngine;

public class GameTable : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		// In Unity, Escape also reports the Android back button.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			ExitAppDialog.Instance().Init();
		}
    }

}
