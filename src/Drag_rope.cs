/*
 * Drags one end of a rope, drawn by a LineRenderer from the end's start point to its current
 * position, and judges the drop when the mouse is released. While the end hovers over a
 * Drop_Circle, that circle sets IsCorrect and the static OutOfDrop flag. OnMouseUp reads both
 * flags. On a match it locks the end, colours it and tells GameManager_Spider to score; otherwise
 * it shows the wrong mark and sends the end back to endPos after a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class Drag_rope : MonoBehaviour
{
    public static Drag_rope MyVars;
    Vector3 camOffset = new Vector3(0, 0, 10);
    public static GameObject draggedItem;
    Camera camera;
    LineRenderer lr;

    public Material LineMaterial;
    public Material Line_0;
    public Material Line_1;
    public GameObject Label;






    private Color Color_0 = new Color32(255, 115, 0, 255);
    private Color Color_1 = new Color32(0, 88, 255, 255);

    public Vector3 startPos;
    public Transform endPos;
    public Name typeOfItem;
    public bool IsDragging = false;
    public bool IsCorrect = false;
    Vector3 mOffset;

    [SerializeField]
    AnimationCurve widthCurve;







    public GameObject Check_img;
    public Sprite Correct;
    public Sprite Wrong;








    /// <summary>
    /// Called from Awake; Update uses lr, so this must run first.
    /// </summary>
    public void GenerateLineRenderer()
    {
        lr = gameObject.AddComponent<LineRenderer>();
        lr.positionCount = 2;
        // GetComponentInParent checks this object first, so point 0 is this end's own position at
        // Awake and stays fixed there.
        lr.SetPosition(0, gameObject.GetComponentInParent<Transform>().position);
        lr.SetWidth(0.03f, 0.03f);
        lr.numCapVertices = 100;
        lr.material = LineMaterial;
    }



    private void Update()
    {
        lr.SetPosition(1, gameObject.transform.position);

    }
    private void OnMouseDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The offset keeps the grab point under the cursor and also carries the z gap. For a
            // camera at z -10 and an end at z 0, the offset z is 10, so dragging keeps the end at
            // z 0.
            mOffset = gameObject.transform.position - GetMousePos();
            lr.useWorldSpace = true;

        }

        // Drop_Circle reads this to judge the end being dragged.
        draggedItem = gameObject;

    }

    private Vector3 GetMousePos()
    {
        Vector3 mousePos = Input.mousePosition;

        return Camera.main.ScreenToWorldPoint(mousePos);
    }

    private void OnMouseDrag()
    {

        if (Input.GetMouseButton(0))
        {
            transform.position = GetMousePos() + mOffset;
            // Drop_Circle updates IsCorrect only while this is true.
            IsDragging = true;

        }
    }

    private void OnMouseUp()
    {
        Debug.Log("mouseUp");
        IsDragging = false;

        // OutOfDrop is the static flag of Drop_Circle. When it is true, neither branch runs and
        // the end stays where it was released.
        if (IsCorrect == true && Drop_Circle.OutOfDrop == false)
        {
            Debug.Log("irthe CORRECT.Drag");


            gameObject.transform.position = GetMousePos() + mOffset;
            // A kinematic body and a disabled collider keep the end pinned, and no further mouse
            // events reach it.
            gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            gameObject.GetComponent<Collider2D>().enabled = false;



            // The line material and the label colour follow the end's type.
            if (typeOfItem == Name._0)
            {
                gameObject.GetComponent<LineRenderer>().material = Line_0;
                Label.GetComponent<SpriteRenderer>().color = Color_0;

            }

            if (typeOfItem == Name._1)
            {
                gameObject.GetComponent<LineRenderer>().material = Line_1;
                Label.GetComponent<SpriteRenderer>().color = Color_1;
            }



            Check_img.SetActive(true);
            Check_img.GetComponent<SpriteRenderer>().sprite = Correct;


            // ScoreCounter runs first, so MyIndexing already counts this answer when
            // OnCorrectAnswer checks for the last one.
            GameManager_Spider.MyVars.ScoreCounter();
            GameManager_Spider.MyVars.OnCorrectAnswer();



        }

        else if (IsCorrect == false && Drop_Circle.OutOfDrop == false)
        {
            Debug.Log("irthe WRONG.Drag");



            gameObject.transform.position = GetMousePos() + mOffset;
            gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            gameObject.GetComponent<Collider2D>().enabled = false;

            Check_img.SetActive(true);
            Check_img.GetComponent<SpriteRenderer>().sprite = Wrong;



            // After 1 s, ResetAfterWrongDrop returns the end to endPos and restores physics, the
            // collider and the hidden check image.
            StartCoroutine(ResetAfterWrongDrop());







        }



    }



    void Awake()
    {



        MyVars = this;
        draggedItem = gameObject;
        camera = Camera.main;
        GenerateLineRenderer();

    }

  






  

    public enum Name
    {
        _0,
        _1
    }

    IEnumerator ResetAfterWrongDrop()
    {

        yield return new WaitForSeconds(1);

        this.gameObject.GetComponent<Transform>().position = endPos.position;
        this.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        this.gameObject.GetComponent<Collider2D>().enabled = true;
        Check_img.SetActive(false);



    }






}
