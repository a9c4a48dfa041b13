/*
 * Pushes colliding objects named "Sphere(Clone)" that have a Rigidbody, using the sphere's world
 * position times ImpactForce as the force.
 */
using UnityEngine;

public class KouvaScript : MonoBehaviour {
	public float ImpactForce;
	public GameObject CollisionParticle;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void OnCollisionEnter(Collision collision)
	{
	    
			// Matches the exact name, so other spheres and renamed clones are ignored.
			if (collision.gameObject.name == "Sphere(Clone)")
			{
			    print(collision.gameObject.name);
			    Rigidbody myRigi =	collision.gameObject.GetComponent<Rigidbody>();
			    if (myRigi!=null)
			     {
			         print("OK RB");
			    myRigi.AddForce((collision.gameObject.transform.position) * ImpactForce);
			     }
			}
	   
    }
}
