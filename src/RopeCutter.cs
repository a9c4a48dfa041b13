/*
 * Cuts rope links under the pointer. While the left button is held, each frame casts a zero-length
 * ray at the mouse's world point and destroys the hit object if it is tagged Link_0 or Link_1.
 * Sweeping across the rope destroys every tagged link passed over.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class RopeCutter : MonoBehaviour
{
    public static RopeCutter MyVars;
    public GameObject[] Ropes;
    public SpriteRenderer[] SpritesLinks;





    private void Update()
    {

        if (Input.GetMouseButton(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);


            if (hit.collider != null)
            {

                if (hit.collider.tag == "Link_0")
                {
                    print("hit_0");
                        
                        Destroy(hit.collider.gameObject);
                  

                }
                else if (hit.collider.tag == "Link_1")
                {
                    print("hit_1");
                    Destroy(hit.collider.gameObject);




                }
               
            }
        }
    }



}
