/*
 * Works like egygamer2 with other keys and tags. W, A, S and D move the player along one world
 * axis at a time and turn it to face that way, with its height held at 0.812. E drops a bomb on
 * the rounded grid cell at height 1, and touching a trigger tagged bim, bim2, bim3, bim5 or bim6
 * removes the player and leaves deathEffect behind.
 */
using UnityEngine;
using UnityEngine.SceneManagement; 
public class megegygamer : MonoBehaviour
{
public GameObject bomb;
public GameObject deathEffect;

public float moveSpeed = 5f;
public float turnSpeed = 15f;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
            transform.position = new Vector3 (transform.position.x, 0.812f, transform.position.z); 
            
           // When several keys are held, W wins over S, S over D and D over A, so only one axis
           // moves per frame.
           if(Input.GetKey("w")) {
        GetComponent<Rigidbody>().MovePosition(transform.position + Vector3.forward * moveSpeed * Time.deltaTime);        
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

    else if(Input.GetKey("s")) {
        GetComponent<Rigidbody>().MovePosition(transform.position - Vector3.forward * moveSpeed * Time.deltaTime);        
        transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
    }

    else if(Input.GetKey("d")) {
        GetComponent<Rigidbody>().MovePosition(transform.position + Vector3.right * moveSpeed * Time.deltaTime);        
        transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
    }

    else if(Input.GetKey("a")) {
        GetComponent<Rigidbody>().MovePosition(transform.position - Vector3.right * moveSpeed * Time.deltaTime);        
        transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
    }
    


if (Input.GetKeyDown(KeyCode.E))
{   
    // Mathf.Round rounds halves to even, so a position of (-0.4, 0.812, 5.5) puts the bomb at (0,
    // 1, 6).
    Vector3 result = new Vector3 (Mathf.Round(transform.position.x), 1, Mathf.Round(transform.position.z));
    Instantiate(bomb, result, Quaternion.identity);
    
}
}

void OnTriggerEnter(Collider other) {
// This set of deadly tags differs from egygamer2's only in having bim where egygamer2 has bim4.
if (other.CompareTag("bim2") || other.CompareTag("bim3") || other.CompareTag("bim") || other.CompareTag("bim5") || other.CompareTag("bim6"))
{
    Destroy(gameObject); 
    Instantiate(deathEffect, transform.position, transform.rotation);      
}

}
}
