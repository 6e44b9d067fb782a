using UnityEngine;

/// <summary>
/// It has no behaviour yet. Both Unity callbacks are empty.
/// </summary>
public class FactionInfoController : MonoBehaviour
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
