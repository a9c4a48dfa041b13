using UnityEngine;
public class DestroyerScript : MonoBehaviour
{
    // Start is called before the first frame update
    private int counteros;
    void Start()
    {
        // Removed two seconds after spawning, whether or not it hits anything.
        Destroy(this.gameObject, 2f);
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter(Collision collision)
    {
        // After the first contact the sphere stops colliding.
        this.gameObject.GetComponent<SphereCollider>().enabled = false;
    }
}
