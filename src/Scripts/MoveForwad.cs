using UnityEngine;

public class MoveForwad : MonoBehaviour
{
    public int speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along its local forward axis at speed units per second and is destroyed after
        // about 15 seconds.
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
        Destroy(gameObject, 15);
    }
}
