using UnityEngine;

/// <summary>
/// Runs on each thrown kunai. The tag checks are separate ifs, so each one reads the tag as earlier
/// branches left it.
/// </summary>
public class KunaiController : MonoBehaviour
{
    //variables
    public GameObject gamemanager;
    
    // Start is called before the first frame update
    void Start()
    {
        //find gameobject with the tag
        gamemanager = GameObject.FindGameObjectWithTag("GameManager");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    //when an object hits the kunai object do this 
    private void OnCollisionEnter(Collision other)
    {
       //if the object has the tag Target do this
        if (other.gameObject.tag == "Target")
        {
            FindObjectOfType<AudioManager>().Play("HitTarget");
            // The target is retagged HIT and loses its collider, so no later kunai scores on it.
            // Deleter removes HIT objects without ending the run.
            GameObject target = other.gameObject;
            
            // sets the 1 point visual to true
            GameObject pointVisual = target.transform.Find("1point").gameObject;
            // The target needs a direct child named 1point with a MeshRenderer, or this throws.
            MeshRenderer pointScreen = pointVisual.GetComponent<MeshRenderer>();
            pointScreen.enabled = true;
            //changed the tag
            target.gameObject.tag = "HIT";
            //destroys kunai rigidbody
            Rigidbody rb = gameObject.GetComponent<Rigidbody>();
            // Removing the kunai's Rigidbody stops its physics, so once it is parented below it
            // sticks in the target.
            Destroy(rb);
            // makes kunai a child of target
            transform.parent = target.transform;
            //destroys the target collider
            Collider Col = target.GetComponent<Collider>();
            Destroy(Col);
            //finds gameobject with tag and refrences the players current score variable adds 1 to the value
            GameManager gManager = gamemanager.GetComponent<GameManager>();
            // A plain target is worth 1 point.
            gManager.playerCurrentScore++;
            // destroys target after 5 seconds to make target polishing on game beter
            Destroy(target, 5);
        }

        //if the object has a tag for 5points do this
        if (other.gameObject.tag == "5pointer")
        {
            FindObjectOfType<AudioManager>().Play("HitTarget");
            
            GameObject target = other.gameObject;
            
            // sets the 5 point visual to true
            target.gameObject.tag = "HIT";
            // The 5points child must exist. A 5pointer must have a parent, because the parent is
            // the 1-point body.
            GameObject pointVisual = target.transform.Find("5points").gameObject;
            MeshRenderer pointScreen = pointVisual.gameObject.GetComponent<MeshRenderer>();
            pointScreen.enabled = true;
            // updates the tag for the one point
            Transform targetOnepoint = target.transform.parent;
            // The parent is retagged and its collider disabled, so one throw scores 5 and not 5
            // plus 1.
            targetOnepoint.gameObject.tag = "HIT";

            //disables the collider of the one point so the kunai doesnt affect a non hit object
            if (targetOnepoint.GetComponent<Collider>() != null)
            {
                targetOnepoint.GetComponent<Collider>().enabled = false;
            }
            //destroys kunai rigidbody
            Rigidbody rb = gameObject.GetComponent<Rigidbody>();
            Destroy(rb);
            // makes kunai a child of target
            transform.parent = target.transform;
            //destroys the colldier of target
            Collider collider = target.GetComponent<Collider>();
            Destroy(collider);
            //finds gameobject with tag and refrences the players current score variable adds 5 to the value
            GameManager gManager = gamemanager.GetComponent<GameManager>();
            gManager.playerCurrentScore += 5;
            // destroys target after 3 seconds to make target polishing on game beter
            Destroy(target, 3);
        }
        
        //if the object has the tag apple do this
        if (other.gameObject.tag == "Apple")
        {
            GameObject target = other.gameObject;
            
            Rigidbody kunaiRB = gameObject.GetComponent<Rigidbody>();
            // destroys kunai rigidbody
            Destroy(kunaiRB);
            // makes kunai a child of target
            transform.parent = target.transform;
            
            // destroys the collider of the apple so other kunai doesnt interact with falling apple
            Collider col = target.GetComponent<Collider>();
            Destroy(col);

            // adds force to make the apple fall down after 3 seconds destroys apple
            Rigidbody rb = target.GetComponent<Rigidbody>();
            // The push follows the kunai's forward direction, which makes the apple fall away from
            // the throw.
            rb.AddForce(transform.forward * 70);
            
            //finds gameobject with tag and refrences the players total apples variable and adds 1 to the current run
            GameManager gManager = gamemanager.GetComponent<GameManager>();
            // Apples are counted only for this run. They are added to the saved total when the run
            // ends.
            gManager.applesCollectedScore++;
            
            Destroy(target, 3);
            
            //when player collides it plays sound
            FindObjectOfType<AudioManager>().Play("HitApple");
        }
        
        //if the object has the tag RottenApple do this
        if (other.gameObject.tag == "RottenApple")
        {
            GameObject target = other.gameObject;
            
            // destroys kunai rigidbody
            Rigidbody kunaiRB = gameObject.GetComponent<Rigidbody>();
            Destroy(kunaiRB);
            // makes kunai a child of target
            transform.parent = target.transform;
            
            // destroys the collider of the apple so other kunai doesnt interact with the apple
            Collider col = target.GetComponent<Collider>();
            Destroy(col);

            // makes apple be frozen
            Rigidbody rb = target.GetComponent<Rigidbody>();
            // Making the rotten apple kinematic freezes it in place with the kunai stuck in it.
            rb.isKinematic = true;
            
            //finds gameobject with tag and refrences the gameovaer variable and makes the game over the rotten apple UI appears points are then stored and lost
            GameManager gManager = gamemanager.GetComponent<GameManager>();
            // Only the first run-ending event saves the score and apples. A missed target in
            // Deleter uses the same guard.
            if (!gManager.GameOver)
            {
                gManager.GameOver = true;
                gManager.YouHitARottenApple();
            }
            
            FindObjectOfType<AudioManager>().Play("HitApple");
        }
        
        //if the object has the name PlayTarget do thhis
        if (other.gameObject.name == "PlayTarget")
        {
            
            //gets gamemanager starts match which starts game 
            GameManager gManager = gamemanager.GetComponent<GameManager>();
            // The play target is matched by its exact object name, not by a tag. The kunai keeps
            // its Rigidbody and is not parented.
            gManager.StartMatch();
        }
        
        //if the object has that gameobject do this
        if (other.gameObject.name == "ChangeLevel")
        {
            // goes to level selector
            GameManager gManager = gamemanager.GetComponent<GameManager>();
            // LevelSelector changes the UI, and the dropped menu is lifted separately.
            gManager.LevelSelector();
            gManager.MenuaMovesBackUp();
        }

        //if the object has a tag do this
        if (other.gameObject.tag == "Bonus")
        {
            
            GameObject target = other.gameObject;
            
            // destroys kunai rigidbody
            Rigidbody kunaiRB = gameObject.GetComponent<Rigidbody>();
            Destroy(kunaiRB);
            // makes kunai a child of target
            transform.parent = target.transform;

            //gets the collider of hit object 
            Collider col = target.GetComponent<Collider>();
            
            // destroys the collider of kunai so no other kunais get the bonus adn it isnt interracted with
            Collider colBonus = gameObject.GetComponent<Collider>();
            // Here the kunai's own collider is removed, so it cannot touch anything else. Destroy
            // takes effect at the end of the frame.
            Destroy(colBonus);
            
            //disables bonusApple that the ray caster hit
            col.enabled = false;
            
            //destroys the kunai after 8 seconds
            Destroy(gameObject, 8);
            
            //gets the ad manager and shows the ad
            ADManager adManager = gamemanager.GetComponent<ADManager>();
            // ShowAd must be found on the same object as GameManager. The bonus collider stays off
            // until GameOverMenu or StartMatch turns it back on.
            adManager.ShowAd();

        }
    }
}
