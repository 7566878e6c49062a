using UnityEngine;

public class felugrovedofal : MonoBehaviour
{
    public float myTimer = 0.1f;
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

        // After myTimer (default 0.1 s) the object jumps to (0, 16, 0) and is rewritten there
        // every frame.
        if(myTimer <= 0)
        {

            transform.position = new Vector3(0f, 16f, 0f);
        }
    }
}
