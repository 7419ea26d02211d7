/*
 * Each OnClick call flips between the two camera objects: the first call shows MainCamera and
 * hides CarCamera, and the next call reverses that.
 */
using UnityEngine;

public class CameraSwitchTransformer : MonoBehaviour {

    public GameObject MainCamera;
    public GameObject CarCamera;
    bool toggle;
    void Start()
    {
        
    }
    void Update()
    {
    
    }
    public void OnClick()
    {
        if (toggle == false)
        {
            MainCamera.SetActive(true);
            CarCamera.SetActive(false);
            toggle = true;
        }
        else
        {
            MainCamera.SetActive(false);
            CarCamera.SetActive(true);
            toggle = false;
        }
    }
}
