using UnityEngine;

public class Rotater: MonoBehaviour
{
    public int speed;
     //Update is called once per frame
void Update()
    {
        // Spins about its local up axis at speed degrees per second.
        transform.Rotate(Vector3.up * Time.deltaTime * speed);
    }
}
