using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Holds a goal and spawn number; its callbacks have no body.
/// </summary>
public class ExampleClass2 : MonoBehaviour
{
    NavMeshAgent agent;
    public Transform goal;
    public int spawNum;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Reacts only to objects whose name contains "Item".
        if (collision.gameObject.name.Contains("Item"))
        {
            
        }
    }

    public void IncreaseSpeed()
    {
        
    }
}
