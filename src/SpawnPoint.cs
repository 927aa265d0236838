using UnityEngine;

/// <summary>
/// Marker component; its Start and Update bodies are empty and run no logic.
/// </summary>
public class SpawnPoint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
