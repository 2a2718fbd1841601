using UnityEngine;
using UnityEngine.UI;
//Player controls class script, you'd have figured it out
//maintains an arrow count
//Controls movement
public class PlayerController : MonoBehaviour
{
    public GameObject Arrow;
    /// <summary>
    /// This is static, so it is shared with arrowScript and keeps its value across scene loads.
    /// </summary>
    public static int arrows;
    public static GameObject winScreen;
    float speed = 4.0f;
    bool canFire;
    public AudioSource Shoot;
    bool Fired;

    // Start is called before the first frame update
    void Start()
    {
        // The win screen is cached before it is deactivated, because tag lookups cannot find
        // inactive objects later.
        winScreen = GameObject.FindGameObjectWithTag("WinScreen");
        // EnterScript reads this static field in its win fade, so it must be set before the win
        // screen is shown.
        EnterScript.winText = GameObject.Find("WinText").GetComponent<Text>();
        winScreen.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //if Esc is pressed quit the application
        if (Input.GetKey("escape"))
        {
            Application.Quit();
        }


        //move the player controll, movement functions for the player character in gane world
        float horizantal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
        Vector3 PlayerMove = new Vector3(horizantal, vertical, 0);
        transform.Translate(PlayerMove * speed * Time.deltaTime);
        // The sprite faces right by mirroring on x. Any input at or below 0.1 restores the normal
        // facing.
        if (Input.GetAxis("Horizontal") > 0.1f)
        {
            this.transform.localScale = new Vector2(-1, 1);
        }
        else if(Input.GetAxis("Horizontal") <= 0.1f)
        {
            this.transform.localScale = new Vector2(1, 1);
        }


        //controll how the player fires in the game world
        if (Input.GetButtonDown("Fire") && arrows > 0)
            {
            canFire = true;
            }

            if(Input.GetButtonUp("Fire") && canFire)
           {
             canFire = false;
           }

        //controll what drection arows are fired based on buttoin presses
        if (canFire)
        {
                // A shot fires when a direction button is released while armed. One shot uses one
                // arrow and disarms.
                if(Input.GetButtonUp("FireLeft"))
                {
                    GameObject Missle = Instantiate(Arrow, this.transform.position, Quaternion.identity);
                    Missle.GetComponent<Rigidbody2D>().velocity = new Vector2(-20, 0);
                    arrows--;
                    
                    GameObject.Find("ArrowsText").GetComponent<Text>().text = "Arrows = " + arrows;
                    // The arrow is rotated to point the way it flies. The right-facing shot keeps
                    // the prefab's own rotation.
                    Missle.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
                    canFire = false;
                    Shoot.Play();
                }
                else if(Input.GetButtonUp("FireUp"))
                {
                    GameObject Missle = Instantiate(Arrow, this.transform.position, Quaternion.identity);
                    Missle.GetComponent<Rigidbody2D>().velocity = new Vector2(0,20);
                    arrows--;
                    GameObject.Find("ArrowsText").GetComponent<Text>().text = "Arrows = " + arrows;
                    Missle.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
                    canFire = false;
                    Shoot.Play();
                }
                else if (Input.GetButtonUp("FireRight"))
                {
                    GameObject Missle = Instantiate(Arrow, this.transform.position, Quaternion.identity);
                    Missle.GetComponent<Rigidbody2D>().velocity = new Vector2(20, 0);
                    arrows--;
                    GameObject.Find("ArrowsText").GetComponent<Text>().text = "Arrows = " + arrows;
                    canFire = false;
                    Shoot.Play();
                }
        }
    }
}
