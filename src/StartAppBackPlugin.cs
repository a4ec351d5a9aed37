using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour
		{
	// Use this for initialization
	void Start ()
	{
		StartApp.StartAppWrapper.loadAd();
	}
			
			
	// Update is called once per frame
	void Update ()
	{
		
		// A false return from onBackPressed means the ad did not use the back key, and only then
		// does the app quit.
		if (Input.GetKeyUp (KeyCode.Escape)){
			if(!StartApp.StartAppWrapper.onBackPressed(gameObject.name))
		exit();
			}
		
	}
			
	bool isSplashShown;

	void OnGUI() {
	// Called on every OnGUI pass, which can be several times per frame: the splash is shown on the first only.
	if (!isSplashShown) {
		isSplashShown = true;
		StartApp.StartAppWrapper.showSplash();
	}
	}

    void exit()
    {
        Application.Quit();
    }
}
