/*
 * Ends the round by polling for survivors: every myTimerS seconds it counts the objects tagged
 * Player and loads the scene named win once one or none remain, so the check runs in periodic
 * bursts rather than every frame.
 */
using UnityEngine;
using UnityEngine.UI; 
using UnityEngine.SceneManagement;
public class GameController : MonoBehaviour
{
    private GameController gameController;
    public GameObject[] playerObjects;
    public int playercount = 1;
    public float myTimer = 5.0f;
    public float myTimerS = 5.0f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
         if(myTimer > 0)
        {
            myTimer -= Time.deltaTime;            
        }

        if(myTimer <= 0)
        {
            // Refilling from myTimerS restarts the countdown, so with the default of 5 the
            // survivor count is taken roughly every 5 seconds.
            myTimer = myTimerS;
            int nums = GameObject.FindGameObjectsWithTag("Player").Length;

            if(nums <= 1)
            {

                SceneManager.LoadScene("win"); 

            }
            
           
            

        }
        
    }
   public void playercountminus (int newScoreValue)
    {
        playercount -= newScoreValue;
        Updateplayercount();
    }

     public void Updateplayercount ()
    {
    }
}
