/*
 * Homes in on the object tagged Player, moving straight toward its current position each physics
 * step. On touching the player it removes damage from the plane's fuel and explodes. It destroys
 * itself once the explosion effect and sound have both ended.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {
    public GameObject target;

    [Range(10, 200)]
    public float travelSpeed = 30;

    [Range(5,40)]
    public float damage = 25;

    public ParticleSystem explosion;
    public ParticleSystem trail;

    public AudioSource explosionAudio;
    
    private bool destroy;

    private bool hit;
    void Start() {
        hit = false;
        target = GameObject.FindWithTag("Player");
        destroy = false;
    }

    void FixedUpdate() {
        if (destroy)
        {
            if (!explosion.isPlaying && !explosionAudio.isPlaying)
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            // The target position is re-read every step, so the shot tracks a moving player at
            // travelSpeed units per second.
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, Time.fixedDeltaTime * travelSpeed);
        }
    }

    private void OnTriggerEnter(Collider c)
    {
        if(c.CompareTag("Player") && !hit){
            hit = true;
            // The loss goes through the plane's LoseFuel, which ends the game when fuel reaches
            // zero.
            c.GetComponent<PlaneController>().LoseFuel(damage);
            Explode();
        }
    }

    private void PlayExplosion(){
        explosion.Play();
        explosionAudio.Play();

        trail.Stop();
    }

    /// <summary>
    /// Marks the shot as hit, so a player flying through the explosion loses no fuel.
    /// </summary>
    public void Explode()
    {
       hit = true;
       PlayExplosion();
       destroy = true;
    }
}
