/*
 * Exit confirmation dialog: Instance finds and caches the scene's ExitAppDialog, Init shows
 * dialog, OK calls admanager.showInterAds and Cancel hides dialog again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitAppDialog : MonoBehaviour {
    public Button okButton;
    public Button cancelButton;

    private static ExitAppDialog exitAppDialog;
    public GameObject dialog;
    public Admanager admanager;
 
    public static ExitAppDialog Instance()
    {
        // Unity's bool test is also false for destroyed objects, so a destroyed cached instance is
        // looked up again; if none is found, the error is logged and null is returned.
        if (!exitAppDialog)
        {
            exitAppDialog = FindObjectOfType(typeof(ExitAppDialog)) as ExitAppDialog;
            if (!exitAppDialog)
                Debug.LogError("There needs to be one active ExitAppDialog script on a GameObject in your scene.");
        }

        return exitAppDialog;
    }

    public void Init()
    {
        dialog.SetActive(true);
    }

    // Use this for initialization
    void Start () {
        okButton.onClick.RemoveAllListeners();
        cancelButton.onClick.RemoveAllListeners();

        okButton.onClick.AddListener(exitApp);
        cancelButton.onClick.AddListener(cancel);
    }

    private void exitApp()
    {
        admanager.showInterAds();
    }

    private void cancel()
    {
        dialog.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
