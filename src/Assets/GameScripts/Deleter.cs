using UnityEngine;

/// <summary>
/// Anything tagged as a target that reaches this object was missed, so it ends the run. Apples,
/// kunai and HIT objects are only removed.
/// </summary>
public class Deleter : MonoBehaviour
{
    //variables
    public GameObject gamemanager;
    // Start is called before the first frame update
    void Start()
    {
        //find gameobject with the tag so so the gameobject can be referenced
        gamemanager = GameObject.FindGameObjectWithTag("GameManager");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //when an object hits the deleter object do this 
    private void OnCollisionEnter(Collision other)
    {
        //if the object has this tag do this
        if (other.gameObject.CompareTag("Target2"))
        {
            //gamemanager variables are found
            Destroy(other.gameObject);
            // The object with tag GameManager must carry a GameManager component, or this throws.
            GameManager gameManager = gamemanager.GetComponent<GameManager>();
            //a run that is already over is not ended again, so its apples are added once
            if (gameManager.GameOver) return;
            // GameOver is set before the UI call. A second missed target in the same or a later
            // frame then takes the return above, so MissedATargetUI saves the score and apples
            // only once per run.
            gameManager.GameOver = true;
            gameManager.MissedATargetUI();
        }
        
        if (other.gameObject.CompareTag("Target3"))
        {
            //gamemanager variables are found
            Destroy(other.gameObject);
            GameManager gameManager = gamemanager.GetComponent<GameManager>();
            // The return leaves the whole handler and skips the other tag checks. That does no
            // harm, because an object has one tag and it is already queued for destruction.
            if (gameManager.GameOver) return;
            gameManager.GameOver = true;
            gameManager.MissedATargetUI();
        }
        
        if (other.gameObject.CompareTag("Target4"))
        {
            //gamemanager variables are found
            Destroy(other.gameObject);
            GameManager gameManager = gamemanager.GetComponent<GameManager>();
            if (gameManager.GameOver) return;
            gameManager.GameOver = true;
            gameManager.MissedATargetUI();
        }
        
        if (other.gameObject.CompareTag("Target"))
        {
            //gamemanager variables are found
            Destroy(other.gameObject);
            GameManager gameManager = gamemanager.GetComponent<GameManager>();
            if (gameManager.GameOver) return;
            gameManager.GameOver = true;
            gameManager.MissedATargetUI();
        }
        
        //if the object has this tag do this
        if (other.gameObject.CompareTag("Apple"))
        {
            // Apples that fall past are removed without ending the run or changing any score.
            Destroy(other.gameObject);
        }
        
        //if the object has this tag do this
        if (other.gameObject.CompareTag("RottenApple"))
        {
            Destroy(other.gameObject);
        }

        if (other.gameObject.CompareTag("Kunai"))
        {
            Destroy(other.gameObject);
        }
        // KunaiController retags struck targets to HIT, so a scored target that reaches here is
        // removed without ending the run.
        if (other.gameObject.CompareTag("HIT"))
        {
            Destroy(other.gameObject);
        }
        
    }
}
