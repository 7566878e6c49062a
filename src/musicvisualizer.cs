using UnityEngine;
using UnityEngine.UI;

public class musicvisualizer : MonoBehaviour

{
    public Transform brick;
    public int lineX = 10;
    public int lineY = 10;
    public int lineZ = 10;
    public int xScale = 20;
    public int yScale = 20;
    public int zScale = 20;
    // Start is called before the first frame update
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        // This returns 64 samples from channel 0, so each line index must be 0 to 63.
        float[] samples = AudioListener.GetOutputData(64,0);
        
       // Degrees per frame are sample times scale, e.g. 0.5 × 20 = 10.
       brick.transform.Rotate(samples[lineX]*xScale, samples[lineY]*yScale, samples[lineZ]*zScale);
    }
}
