using UnityEngine;

public class Cilindertexturerotate : MonoBehaviour
{
    public Renderer rend;
    public float speed;
    public float speedx;
    public Vector2 offset = new Vector2(0, 0);
    public float szorzoo = 1;
    // Start is called before the first frame update
    void Start()
    {
        // This replaces any renderer assigned in the editor.
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        offset.y += speed * Time.deltaTime;
        offset.x += speedx * Time.deltaTime;
        // Using material gives this object its own material copy, so other objects sharing that
        // material don't scroll.
        rend.material.mainTextureOffset = offset;
    }
}
