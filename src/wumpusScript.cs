using UnityEngine;

//this script controlls what you see of the wumpus 
public class wumpusScript : MonoBehaviour
{

   [SerializeField]private Sprite customImage;
    // Start is called before the first frame update
    void Start()
    {
        // The wumpus starts unseen and only appears while the player shares its trigger area.
        gameObject.GetComponent<SpriteRenderer>().sprite = null;

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log(123);
        //when the player is in the room with the wumpusit will show the sprite of the wumpus
        if (collision.gameObject.tag == "Player")
        {
            // The wumpus's sprite is shown while the player is inside its area.
            gameObject.GetComponent<SpriteRenderer>().sprite = customImage;
        }
       
    }

    //when the player leaves the room with the wumpus the wumpus will disapear.
    public void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log(456);
        if (collision.gameObject.tag == "Player")
        {
        // Leaving the area hides the sprite again. The object and its collider stay active.
        gameObject.GetComponent<SpriteRenderer>().sprite = null;
        }

    }
}
