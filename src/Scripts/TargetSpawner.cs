/*
 * Launches random target prefabs upward from this object on up to three independent countdowns. It
 * records each spawned object and its Rigidbody so they can be frozen while paused and removed
 * when a game ends. Each frame, Update reads the GameManager flags: it advances gameTimer while
 * unpaused, clears targets on GameOver or GameFinishedMenu, and sets isKinematic on every tracked
 * body to match the pause state. It then runs the enabled timers only when exactly one of phase1
 * and phase2 is true. No code here sets the timer and phase flags, except that phase2 is cleared
 * on game over.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class TargetSpawner : MonoBehaviour
{
    /// <summary>
    /// The force goes along transform.up through AddForce on the spawned body, so each target
    /// prefab needs a Rigidbody.
    /// </summary>
    public float JumpAmount;
    /// <summary>
    /// Starting delays for the three timers. After its first spawn, each timer reloads from newTime
    /// instead.
    /// </summary>
    public float restart1 = 5f;
    public float restart2 = 15f;
    public float restart3 = 13f;
    public float gameTimer;
    /// <summary>
    /// All three timers share this delay. Start sets the countdown to 10, so the first reroll to
    /// 5–10 seconds comes after 10 seconds, then about every 2 seconds.
    /// </summary>
    float newTime = 10f;
    private float newTimeCountDown;
    private bool paused;
    public GameObject gamemanager;

    public bool timerOne;
    public bool timerTwo;
    public bool timerThree;

    public bool SecondWave;
    public bool phase1;
    public bool phase2;

    public GameObject[] targets = new GameObject[4];

    /// <summary>
    /// These lists are parallel: an object and its body are added together at each spawn and never
    /// removed here. Destroyed objects compare equal to null in Unity, which is why the loops below
    /// check for null.
    /// </summary>
    public List<Rigidbody> spawnedTargetsrigidbody = new List<Rigidbody>();
    public List<GameObject> spawnedTargetGameobject = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        newTimeCountDown = 10;
        gamemanager = GameObject.FindGameObjectWithTag("GameManager");
    }

    // Update is called once per frame
    void Update()
    {
        
        GameManager g = gamemanager.GetComponent<GameManager>();
        if (!g.isPaused)
        {
            gameTimer += Time.deltaTime;
        }
        // This runs on every frame that GameOver stays set, clearing targets, gameTimer and
        // phase2. No phase-2 spawning happens until phase2 is set again elsewhere.
        if (g.GameOver)
        {
            DeleteAllTargetObjects();
            gameTimer = 0;
            phase2 = false;
            
        }
        if (g.GameFinishedMenu)
        {
            DeleteAllTargetObjects();
        }
        // A kinematic body is not moved by physics, so targets hold still during a pause and fall
        // again once isKinematic is cleared.
        if (g.isPaused)
        {
            foreach (Rigidbody rb in spawnedTargetsrigidbody)
            {
                if (rb != null)
                {
                    rb.isKinematic = true;
                }

            }
  
        }
        else
        {
            foreach (Rigidbody rb in spawnedTargetsrigidbody)
            {
                if (rb != null)
                {
                    rb.isKinematic = false;
                }

            }
        }
          
        
        // Both phase blocks do the same work. If both flags are true or both false, no timer runs
        // and its remaining time is kept.
        if (phase1 == true && phase2 == false)
        {
            if (!g.isPaused && timerOne == true)
            {
                InstantiateTarget1();
            }
            if (!g.isPaused && timerTwo == true)
            {
                InstantiateTarget2();
            }
            if (!g.isPaused && timerThree == true)
            {
                InstantiateTarget3();
            }
        }

        if (phase2 == true && phase1 == false)
        {
            if (!g.isPaused && timerOne == true)
            {
                InstantiateTarget1();
            }
            if (!g.isPaused && timerTwo == true)
            {
                InstantiateTarget2();
            }
            if (!g.isPaused && timerThree == true)
            {
                InstantiateTarget3();
            }
            
        }
        newTimeCountDown -= Time.deltaTime;
        if (newTimeCountDown <= 0)
        {
            Debug.Log("got that far");
            newTime = UnityEngine.Random.Range(5f, 10f);
            newTimeCountDown = 2;
        }
        if (restart1 <= -1 || restart2 <= -1 || restart3 <= -1)
        {
            restart1 = 5;
            restart2 = 7;
            restart3 = 6;
        }
    }
    /// <summary>
    /// Each timer counts down only while its method is called. For example, with restart1 at 5 and
    /// 60 frames per second, a target spawns after about 300 frames, and restart1 then reloads with
    /// the current newTime, such as 7.3.
    /// </summary>
    void InstantiateTarget1()
    {

        restart1 -= Time.deltaTime;
        if (restart1 <= 0)
        {
           GameObject g = Instantiate(targets[UnityEngine.Random.Range(0, targets.Length)], transform.position, transform.rotation);
           Rigidbody rb = g.GetComponent<Rigidbody>();
            rb.AddForce(transform.up * JumpAmount);
            restart1 = newTime;
            spawnedTargetsrigidbody.Add(rb);
            spawnedTargetGameobject.Add(g);
            
            
        }
    }
    void InstantiateTarget2()
    {
        
        restart2 -= Time.deltaTime;
        if (restart2 <= 0)
        {
            GameObject g = Instantiate(targets[UnityEngine.Random.Range(0, targets.Length)], transform.position, transform.rotation);
            Rigidbody rb = g.GetComponent<Rigidbody>();
            rb.AddForce(transform.up * JumpAmount);
            restart2 = newTime;
            spawnedTargetsrigidbody.Add(rb);
            spawnedTargetGameobject.Add(g);
        }
        
    }
    void InstantiateTarget3()
    {
        
        restart3 -= Time.deltaTime;
        if (restart3 <= 0)
        {
            GameObject g = Instantiate(targets[UnityEngine.Random.Range(0, targets.Length)], transform.position, transform.rotation);
            Rigidbody rb = g.GetComponent<Rigidbody>();
            rb.AddForce(transform.up * JumpAmount);
            restart3 = newTime;
            spawnedTargetsrigidbody.Add(rb);
            spawnedTargetGameobject.Add(g);
        }
        
    }

    /// <summary>
    /// Targets tagged RottenApple get a one-second delay before destruction, while all others are
    /// destroyed at once. The lists keep their entries, which later compare equal to null.
    /// </summary>
    public void DeleteAllTargetObjects()
    {
        
        foreach (GameObject g in spawnedTargetGameobject)
        {
            if( g != null  && !g.transform.CompareTag("RottenApple"))
            {
                Destroy(g);
            }
        }
        foreach (GameObject g in spawnedTargetGameobject)
        {
            if (g != null && g.transform.CompareTag("RottenApple"))
            {
                Destroy(g,1.0f);
            }
        }
        
    }
    
}
