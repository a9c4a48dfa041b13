/*
 * Moves a fired projectile along its local back axis each physics step. A hit triggers a single
 * explosion, after which the bullet stops and destroys itself once both the explosion effect and
 * its sound have finished. The player's weapon code reads its fireRate and icon.
 */
using UnityEngine;

public class BulletController : MonoBehaviour {
    [Range(1, 300)]public float bulletSpeed;

    public ParticleSystem explosion;
    public AudioSource explosionAudio;

    public ParticleSystem trail;

    public int damage;

    [Range(1,10)]
    public float fireRate;

    public Sprite icon;

   private bool destroy;

   private bool hit;
    void Start()
    {
        hit = false;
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
            transform.Translate(-Vector3.forward * bulletSpeed * Time.fixedDeltaTime, Space.Self);
        }
    }

    private void PlayExplosion(){
        explosion.Play();
        explosionAudio.Play();

        trail.Stop();

        // Objects with Rocket in their name also hide their third child when exploding.
        if(name.Contains("Rocket")) transform.GetChild(2).gameObject.SetActive(false);
    }

    public void Explode()
    {
        if (!hit)
        {
            hit = true;
            PlayExplosion();
            destroy = true;
        }
    }

    public int GetDamage()
    {
        return damage;
    }
}
