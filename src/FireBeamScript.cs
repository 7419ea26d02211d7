using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class FireBeamScript : MonoBehaviour
{
    public GameObject Tip;
    GameObject enemy;
    //Game objects for displaying the player on the game  
    public GameObject MegatronX;
    public GameObject MegatronControls;
    public GameObject MegatronCamera;
    public GameObject MegatronMissileJoystick;

    //Game objects for displaying the player on the game
    public GameObject Tron;
    public GameObject TronControls;
    public GameObject TronCamera;
    public GameObject TronMissileJoystick;
    
    public GameObject YouWon;
    public int EnemyCount;
    void Awake()
    {
    }
	void Start ()
    {
        // Depending on which character they chose, the player in the game will display.
        string type = PlayerPrefs.GetString("selectedbus");

        if (type.Equals("bus1"))
        {
            MegatronX.SetActive(true);
            MegatronMissileJoystick.SetActive(true);
            MegatronCamera.SetActive(true);
            MegatronControls.SetActive(true);
        }
        else if (type.Equals("bus2"))
        {
            Tron.SetActive(true);
            TronCamera.SetActive(true);
            TronControls.SetActive(true);
            TronMissileJoystick.SetActive(true);
        }

        EnemyCount = GameObject.FindGameObjectsWithTag("Surrender").Length;
        Invoke("TipF", 5);

    }
	
	// Update is called once per frame
	void Update ()
    {

    }
    void FixedUpdate()
    {
        // FindGameObjectsWithTag skips inactive objects, so each dead enemy's deactivated
        // Surrender drops out of this count.
        EnemyCount = GameObject.FindGameObjectsWithTag("Surrender").Length;
        //If there are no enemies left in the game, the you won panel will display.
        if (EnemyCount == 0)
        {
            YouWon.SetActive(true);
            
        }
    }
    public void OnClick()
    {
        //Load back into the first level
        SceneManager.LoadScene("Level1");
    }
    void TipF()
    {
        Tip.SetActive(false);
    }
}
