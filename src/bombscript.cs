/*
 * Acts as a timed bomb: after myTimer seconds it removes itself and spawns four copies of the
 * rocket prefab fanning out in a cross, plus the bumm and eff objects at its spot. Destroy only
 * takes effect at the end of the frame, so FireRocket can still read this object's transform after
 * requesting its removal.
 */
using UnityEngine;
using UnityEngine.UI;

public class bombscript : MonoBehaviour
{
    public Rigidbody rocket;
    public GameObject bumm;
    public GameObject eff;
    public float myTimer = 5.0f;
    public float speed = 10f;

     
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
            myTimer = 2f;
            FireRocket();

        }
    }
    void FireRocket()
    {
        Destroy(gameObject);
        Rigidbody rocketClone;
        rocketClone = Instantiate(rocket, transform.position, transform.rotation);
        // Each clone is nudged 0.1 units along world x or y from the bomb's centre and given a
        // velocity along plus or minus forward or right. With speed 10, each of the four copies
        // moves at 10 units per second in its own direction.
        rocketClone.position = new Vector3(rocketClone.position.x + 0.1f, rocketClone.position.y, rocketClone.position.z);
        rocketClone.velocity = transform.forward * speed;

        Rigidbody rocket3Clone;
        rocket3Clone = Instantiate(rocket, transform.position, transform.rotation);
        rocket3Clone.position = new Vector3(rocket3Clone.position.x - 0.1f, rocket3Clone.position.y, rocket3Clone.position.z);
        rocket3Clone.velocity = transform.forward * -speed;

        Rigidbody rocket4Clone;
        rocket4Clone = Instantiate(rocket, transform.position, transform.rotation);
        rocket4Clone.position = new Vector3(rocket4Clone.position.x, rocket4Clone.position.y + 0.1f, rocket4Clone.position.z);
        rocket4Clone.velocity = transform.right * speed;

        Rigidbody rocket2Clone;
        rocket2Clone = Instantiate(rocket, transform.position, transform.rotation);
        rocket2Clone.position = new Vector3(rocket2Clone.position.x, rocket2Clone.position.y - 0.1f, rocket2Clone.position.z);
        rocket2Clone.velocity = transform.right * -speed;


        Instantiate(bumm, transform.position, transform.rotation);
        Instantiate(eff, transform.position, transform.rotation);
        
    }
}
