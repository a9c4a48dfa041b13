using UnityEngine;

public class StartDuckScript : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void StartDuck()
    {
        
    }
}
