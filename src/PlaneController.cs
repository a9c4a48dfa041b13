/*
 * Controls the player's plane. Each frame it moves the plane sideways from the keyboard axis or
 * on-screen buttons, fires the current weapon at that weapon's rate, cycles weapons on Control,
 * and burns fuel. Fuel acts as the plane's life: enemy shots lower it, pickups raise it, and
 * reaching zero disables this component, drops the plane under physics and reports the loss to the
 * game manager. ResetPlayer and ResetWeapon return it to its starting state, and weapon data comes
 * from the BulletController on each weapon prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaneController : MonoBehaviour {
    [Range(1, 30)]
    public float moveSpeed = 3;

    public Image fuelImage, weaponImage;
    public Transform rightLimit;
    public Transform leftLimit, frontLimit, backLimit;
    public Animator anim;

    public GameObject[] weapons;

    public GameObject shootPoint;
    public PlaneGameManager manager;

    public GameObject TimerUI;
    private bool pressed;
    private bool pressedneg;
    private float timeSinceShot;

    [Range(0.1f, 10)]
    public float tiltFactor = 2;

    [Range(5, 300)]
    public float fuel = 200;

    [Range(1, 5)]
    public float fuelBurnAmount = 1;
    public float maxFuel;

    private GameObject bullet;

    public int weaponsOwned;
    public int weaponCurrent;

    private float fireRate;

    private bool useFuel;

    public GameObject ctrlText;

    private Vector3 initialPosition;
    private Quaternion initialRotation;

    /// <summary>
    /// Set by the on-screen buttons; while true, moveDirection replaces the keyboard axis.
    /// </summary>
    private bool moveByMouse;
    private int moveDirection;

    public bool shootByMouse;

    private bool shot;

    public Button moveLeftBtn, moveRightBtn;

    // Start is called before the first frame update
    void Start() {
        useFuel = true;
        weaponCurrent = 0;
        weaponsOwned = 1;
        bullet = weapons[0];
        fireRate = bullet.GetComponent<BulletController>().fireRate;
        // maxFuel is taken from the inspector's starting fuel, so refills never exceed it.
        maxFuel = fuel;
        pressed = false;
        pressedneg = false;
        timeSinceShot = 0;
        initialPosition = transform.position;
        initialRotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        HandleMovement();
        HandleShooting();
        DetectChangeWeapon();
        HandleFuel();
    }

    public void StopMovingByMouse()
    {
        moveByMouse = false;
    }

    public void MoveByMouseDown(int moveX)
    {
        moveByMouse = true;
        moveDirection = moveX;
        
    }

    public void ShootByMouse()
    {
        // The request stays pending until a shot actually fires, so a tap during the cooldown
        // still shoots when the cooldown ends.
        shootByMouse = true;
    }

    void HandleShooting() {
        if(!shootByMouse)
            shot = Input.GetAxisRaw("Jump") != 0;

        else
            shot = true;
        
        // timeSinceShot keeps growing while idle, so the first shot after a pause fires at once; a
        // fireRate of 4 means one shot every 0.25 s.
        timeSinceShot += Time.deltaTime;
        if (shot && timeSinceShot >= (1/fireRate))
        {
            GameObject bulletInstance = Instantiate(bullet, shootPoint.transform.position, bullet.transform.rotation);
            // Angles the bullet by the plane's sideways offset: localPosition.x 4 with tiltFactor
            // 2 turns it by -2 degrees about the up axis.
            bulletInstance.transform.Rotate(Vector3.up, -transform.localPosition.x/tiltFactor);
            timeSinceShot = 0;
            shootByMouse = false;
        }
    }
    void HandleMovement()
    {
        float horizontal;
        if (!moveByMouse)
            horizontal = Input.GetAxis("Horizontal");
        else
            horizontal = moveDirection;

        bool inBounds = false;

        // Positive input moves toward negative x, because the direction is Vector3.left.
        Vector3 delta = Vector3.left * Time.deltaTime * horizontal * moveSpeed;

        // The move is applied only if the new x stays strictly between rightLimit.x and
        // leftLimit.x; otherwise the plane stays put and both animation flags clear.
        if ((transform.position.x + delta.x) > rightLimit.position.x && (transform.position.x + delta.x) < leftLimit.position.x){
            inBounds = true;
            transform.Translate(delta);
        }

        if (!inBounds)
        {
            pressed = false;
            pressedneg = false;
        }

        else
        {

            // Negative input sets pressed and positive input sets pressedneg. The engine sound
            // starts only if it is not already playing, and it stops when there is no input.
            if (horizontal < 0)
            {
                pressed = true;
                pressedneg = false;
                if(!manager.audioManager.Audio_Movement.isPlaying)
                    manager.audioManager.Movement_Play();
            }
            else if (horizontal > 0)
            {
                pressed = false;
                pressedneg = true;
                if(!manager.audioManager.Audio_Movement.isPlaying)
                    manager.audioManager.Movement_Play();
            }
            else
            {
                pressed = false;
                pressedneg = false;
                if(manager.audioManager)
                    manager.audioManager.Audio_Movement.Stop();
            }
        }
        anim.SetBool("pressed", pressed);
        anim.SetBool("pressedneg", pressedneg);
        
    }

    public int AddWeapon()
    {
        ctrlText.SetActive(true);
        // Ownership is capped at the array length; with three weapons all owned it stays at 3 and
        // still switches to and returns index 2.
        if(weaponsOwned + 1 <= weapons.Length) weaponsOwned++;
        ChangeWeapon(weaponsOwned-1);
        return weaponsOwned-1;
    }

    public void ResetWeapon()
    {
        weaponsOwned = 1;
        ChangeWeapon(0);
        ctrlText.SetActive(false);
        weaponCurrent = 0;
    }

    void HandleFuel()
    {
        if (useFuel)
        {
            // Burns one unit every fuelBurnAmount seconds: 200 fuel at a burn amount of 2 lasts
            // 400 s.
            fuel -= Time.deltaTime / fuelBurnAmount;
        }
        fuelImage.fillAmount = fuel / maxFuel;

        if (fuel <= 0)
        {
            ZeroFuel();
        }

        // The energy alarm flag is on below a quarter of maxFuel.
        if(fuelImage.fillAmount < 0.25) {
            manager.playEnergyAlarmSound = true;
        }
        else
        {
            manager.playEnergyAlarmSound = false;
        }
    }

    public void SetUseFuel(bool use)
    {
        useFuel = use;
    }

    public void AddFuel(float amount)
    {
        fuel += amount;
        if(fuel > maxFuel) fuel = maxFuel;

        manager.audioManager.Health_Play();
    }

    public void LoseFuel(float amount)
    {
        fuel -= amount;
        if(fuel <= 0)
        {
            ZeroFuel();
        }
    }

    void ZeroFuel()
    {
        // Disabling the component stops Update, so movement, shooting and fuel burn halt and
        // HandleFuel does not call ZeroFuel again.
        enabled = false;
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().useGravity = true;

        GetComponent<Rigidbody>().AddForce(Vector3.down * 6, ForceMode.Impulse);
        GetComponent<Rigidbody>().AddRelativeTorque(transform.forward * Random.Range(-1f, 1f) / 2, ForceMode.Impulse);

        manager.PlayerLost();


        manager.audioManager.Audio_Alarm.Stop();

        manager.audioManager.GameOver_Play();
    }

    public void ResetPlayer()
    {
        // Restores control, the kinematic state and the starting pose; fuel is left as it is.
        enabled = true;
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().useGravity = false;
        transform.position = initialPosition;
        transform.rotation = initialRotation;
    }

    void DetectChangeWeapon() {
        if(Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl))
        {
            if(weaponsOwned > 1) {
                ChangeWeapon();
                manager.audioManager.ChangeWeapon_Play();
            }
        }
    }

    void ChangeWeapon() {
        // Cycles through owned weapons only: with 3 owned, index 2 wraps to 0.
        weaponCurrent = (weaponCurrent + 1) % weaponsOwned;
        bullet = weapons[weaponCurrent];
        fireRate = bullet.GetComponent<BulletController>().fireRate;
        weaponImage.sprite = bullet.GetComponent<BulletController>().icon;
    }

    void ChangeWeapon(int index) {
        // The modulo keeps the index within the owned weapons.
        weaponCurrent = index % weaponsOwned;
        bullet = weapons[weaponCurrent];
        fireRate = bullet.GetComponent<BulletController>().fireRate;
        weaponImage.sprite = bullet.GetComponent<BulletController>().icon;
    }

    public Sprite GetWeaponSprite(int i) {
        return weapons[i].GetComponent<BulletController>().icon;
    }
}
