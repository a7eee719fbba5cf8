using UnityEngine;

/// <summary>
/// Carries no state or behaviour of its own; Start and Update are empty.
/// </summary>
public class Units : MonoBehaviour
{
    // Start is called before the first frame update
    [HideInInspector]
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
