using UnityEngine;

[ExecuteInEditMode]
public class ToonLightDirection : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Shaders get the direction toward the light, and it updates in edit mode as well.
        Shader.SetGlobalVector("_LightDir", -transform.forward);
    }
}
