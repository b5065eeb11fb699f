/*
 * Spawns a random prefab from Objects at this object's position and rotation on a countdown that
 * only runs while the GameManager is not paused.
 */
using System;
using UnityEngine;

public class ObjectSpawner : MonoBehaviour
{
    public float restart1 = 5f;
    float newTime = 10f;
    private float newTimeCountDown;
    private bool paused;
    public GameObject gamemanager;
    public GameObject[] Objects = new GameObject[4];

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        GameManager g = gamemanager.GetComponent<GameManager>();
        if (!g.isPaused)
        {

        }
        if (!g.isPaused)
        {
            InstantiateTarget1();
        }
        newTimeCountDown -= Time.deltaTime;
        if (newTimeCountDown <= 0)
        {
            Debug.Log("got that far");
            // newTimeCountDown starts at 0, so the spawn delay is rerolled to 5–10 seconds on the
            // first frame and about every 2 seconds after that. Each spawn reloads restart1 from
            // the current roll, so the first spawn comes after 5 seconds and later ones after
            // 5–10.
            newTime = UnityEngine.Random.Range(5f, 10f);
            newTimeCountDown = 2;
        }
        if (restart1 <= -1)
        {
            restart1 = 5f;
            
        }
    }
    void InstantiateTarget1()
    {
        restart1 -= Time.deltaTime;
        if (restart1 <= 0)
        {
            Instantiate(Objects[UnityEngine.Random.Range(0, Objects.Length)], transform.position, transform.rotation);
            restart1 = newTime;
        }
    }    
}
