/*
 * Draws a debug ray each frame, lets the L key rotate it, and logs when a 2D raycast in that
 * direction hits a collider.
 */
using UnityEngine;

public class RotateRaycast : MonoBehaviour
{
    public Quaternion q;
    public Vector2 direction;
    public int delta_degree;

    private void Start()
    {
        direction = new Vector2(0,6.5f);
  
        delta_degree = -90;


    }

    // Update is called once per frame
    void Update(){
        
      // The angle is negated, so raising delta_degree turns the ray clockwise. At the start value
      // of -90, the (0, 6.5) direction points to the left.
      q = Quaternion.AngleAxis(-delta_degree, Vector3.forward);

    

       if(Input.GetKey(KeyCode.L))
        {
            delta_degree = delta_degree + 2;
        }

        Debug.DrawRay(transform.position, q * direction, Color.green);

        // The 6.5 length only affects the drawn ray. The raycast has no distance argument, so it
        // reaches without limit. The hit counts as true when a collider was found.
        if(Physics2D.Raycast(transform.position, q * direction))
        {
            Debug.Log(Physics2D.Raycast(transform.position, q * direction));
            Debug.Log("Geraakt!!!");

        }
        
    }
}
