/*
 * Keeps a single GameManager alive across scene loads, caps the frame rate at 60, and spawns the
 * map manager prefab once.
 */
using UnityEngine;


public class GameManager : MonoBehaviour {
    public static GameManager instance = null; 

    public GameObject mapManager;

    private bool start = false;

    void Awake() {
        Application.targetFrameRate = 60;
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        } else if (instance != this)
        {
            // A duplicate destroys itself and returns, so InitGame runs only in the first
            // instance.
            Destroy(gameObject);    
            return;
        }

        if(!start){
            start = true;
            InitGame();
        }
    }

    void InitGame () {
        print(" Hi GameManager ! ");
        Instantiate(mapManager);
    }
}
