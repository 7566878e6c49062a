using UnityEngine;

public class minicolorizer : MonoBehaviour
{
public Renderer rend;

public int kezdo = 10; 
public int szorzo = 10;

public Color colorStart = Color.red;
public Color colorEnd = Color.green;
public float duration = 1.0F;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
float[] samples = AudioListener.GetOutputData(64,0);
// Depth follows the absolute output sample, e.g. -0.3 × 10 gives z = 3; kezdo must be 0 to 63.
transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Abs(samples[kezdo]*szorzo));
    }

     
void OnTriggerStay(Collider other) { 
if (other.gameObject.tag == "kocka" ) { 
               Renderer rend = other.GetComponent<Renderer>();
                 rend.material.SetColor("_SpecColor", Color.blue);
               // PingPong runs 0 to duration and back, so lerp cycles 0, 1, 0 every 2 × duration
               // seconds.
               float  lerp = Mathf.PingPong(Time.time, duration) / duration;
other.transform.GetComponent<Renderer>().material.color = Color.Lerp(colorStart, colorEnd, lerp);
}
}

}
