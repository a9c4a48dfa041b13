/*
 * A fuel pickup that drifts forward, or toward a target set through SetTargetPosition, until the
 * player touches it. The first touch adds fuelAmount to the plane, hides the pickup and spawns a
 * heal effect at the player's position. Update then waits for that effect to finish before
 * destroying both objects.
 */
using UnityEngine;

public class FuelSpawnable : MonoBehaviour
{
    [Range(1, 30)]
    public float movementSpeed;

    [Range(5, 60)]
    public float fuelAmount = 10;

    public GameObject healFX;
    public ParticleSystem part;

    private Transform targetPosition;

    private bool healed;

    GameObject healObject;
    ParticleSystem healObjectFX;
    void OnTriggerEnter(Collider c){
        if(c.gameObject.CompareTag("Player") && !healed)
        {
            c.gameObject.GetComponent<PlaneController>().AddFuel(fuelAmount);
            GetComponent<MeshRenderer>().enabled = false;
            part.Stop();
            
            healObject = Instantiate(healFX, c.transform.position, healFX.transform.rotation);

            healObjectFX = healObject.GetComponent<ParticleSystem>();
            healObjectFX.Play();
            // Setting healed stops movement and blocks a second refill while the effect is still
            // playing.
            healed = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(healed) {
            if(!healObjectFX.isPlaying) {
            Destroy(healObject);
            Destroy(gameObject);
            }
        }
        else
        {
            if (targetPosition == null)
            {
                // With no target set, Translate moves the pickup along its own forward axis.
                transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, targetPosition.position, movementSpeed * Time.deltaTime);
            }
        }
    }
    public void SetTargetPosition(Transform t)
    {
        targetPosition = t;
    }
}
