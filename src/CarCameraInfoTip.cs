using UnityEngine;

public class CarCameraInfoTip : MonoBehaviour {

    public GameObject CameraTip;
	// Use this for initialization
	void Start () {
        // The tip appears 5 seconds after Start and hides at 8, so it stays visible for 3 seconds.
        Invoke("TipC", 5);
        Invoke("TipD", 8);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void TipC()
    {
        CameraTip.SetActive(true);
    }
    void TipD()
    {
        CameraTip.SetActive(false);
    }
}
