/*
 * Handles mouse input on a duck target. Hovering freezes the duck's Animator and leaving resumes
 * it. A click turns aiming off on GunScript, plays the gun's shoot animation, and after half a
 * second converts the mouse position to world space, logs it and turns aiming back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class DuckItem : MonoBehaviour
{
    public GameObject DuckGun, DuckAnimator;
    public string MyObjectName;
    public GameObject SpawnPrefab;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SpawnItem()
    {
    }
    public void OnMouseDown()
    {
        GunScript.MyVars.CanAim = false;
        StartCoroutine("MyShoot");
    }
    public void OnMouseEnter()
    {
        DuckAnimator.GetComponent<Animator>().speed = 0;
    }
    public void OnMouseExit()
    {
        DuckAnimator.GetComponent<Animator>().speed = 1;
    }
    IEnumerator MyShoot()
    {
        DuckGun.GetComponent<Animator>().Play("Gun_shoot");
        // Aiming stays disabled for this whole 0.5 s wait.
        yield return new WaitForSeconds(0.5f);
        Shoot();
    }
    private void Shoot()
    {
        Vector3 Pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        GunScript.MyVars.CanAim = true;
        print("Vector pos " + Pos);
    }
}
