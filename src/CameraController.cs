using UnityEngine;

/// <summary>
/// Camera component hooked into Unity's Start and Update callbacks.
/// </summary>
public class CameraController : MonoBehaviour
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
