using UnityEngine;

public class LightPulse : MonoBehaviour
{
    Light myLight;
    public float speed= 1;
    // Start is called before the first frame update
    void Start()
    {
        myLight = GetComponent<Light>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // Sine plus 2 keeps intensity between 1 and 3.
        myLight.intensity = Mathf.Sin(Time.time * speed) + 2;
    }
}
