using UnityEngine;

public class KunaiThrow : MonoBehaviour
{
    public GameObject selectedKunai;
    public GameObject kunaiThrowPoint;
    public float speed;
    public int destroyafter;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Only the first touch in its Began phase is used, so each tap throws at most one kunai.
        if (Input.touchCount > 0)
        {
            //gets the first next finger to touch screen
            Touch touch = Input.GetTouch(0);
            
            //if that finger on screen located it starts instantiate stuff
            if (touch.phase == TouchPhase.Began)
            {
                Debug.Log("Screen sensed touch");

                //raycast
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                Debug.DrawRay(ray.origin, ray.direction * 50, Color.yellow);

                // if raycast hits objects check objects or start spawning models
                if (Physics.Raycast(ray, out RaycastHit hit))
                {
                    // A kunai is thrown only when the ray hits a collider. Tapping empty space
                    // throws nothing.
                    Debug.Log("raycast Hit object at -  " + hit.point);
                    
                    //spawns a kunai
                    GameObject newKunai = Instantiate(selectedKunai, kunaiThrowPoint.transform.position,
                        selectedKunai.transform.rotation);
                    
                    //makes the kunai have a force pushing it at a linear speed vector towards the position the player presses
                    newKunai.transform.position = Vector3.Lerp(kunaiThrowPoint.transform.position, hit.point, Time.deltaTime);
                    // The Lerp above starts the kunai Time.deltaTime of the way toward the hit
                    // point. At 60 frames per second that is about 0.017 of the distance.
                    Rigidbody rb = newKunai.GetComponent<Rigidbody>();
                    // Normalizing the direction means speed alone sets the size of the push,
                    // however far away the tapped point is.
                    rb.AddForce((hit.point - newKunai.transform.position).normalized * speed);
                }
            }
        }
    }
}
