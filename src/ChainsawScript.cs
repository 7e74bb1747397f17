/*
 * Scrolls the second material's main and bump textures sideways over time, and StateFiring and
 * StateIdle set the scroll rate.
 */
using UnityEngine;

public class ChainsawScript : MonoBehaviour
{
    private float myScrollSpeed = 0.1f;
    
    public ChainsawScript()
    {
    }

    protected void Start()
    {
    }
    
    // Update is called once per frame
    protected void Update()
    {
        // Offset multiplies total elapsed time, so a rate change jumps it: at 10 seconds, 0.2 to
        // 8.5 moves it from 2 to 85.
        float offset = Time.time * myScrollSpeed;
        GetComponent<Renderer>().materials[1].SetTextureOffset("_MainTex", new Vector2(offset, 0));
        GetComponent<Renderer>().materials[1].SetTextureOffset("_BumpMap", new Vector2(offset, 0));
        return;
    }

    public void StateFiring()
    {
        myScrollSpeed = 8.5f;
    }

    public void StateIdle()
    {
        myScrollSpeed = 0.2f;
    }
}
