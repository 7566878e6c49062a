using UnityEngine;

public class effectclear : MonoBehaviour
{
    public float myTimer = 3.0f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
              // Removes this object myTimer seconds (default 3) after it starts updating.
              if(myTimer > 0)
        {
            myTimer -= Time.deltaTime;            
        }

        if(myTimer <= 0)
        {

            Destroy(gameObject);
        }
    }
}
