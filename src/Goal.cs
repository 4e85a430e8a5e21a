using UnityEngine;

/// <summary>
/// Marker component with no behaviour; it is only referenced by GameManager.goals.
/// </summary>
public class Goal : MonoBehaviour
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
