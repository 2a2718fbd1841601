/*
 * Shows the end screens. When the player touches this object, its message goes into the shared
 * post text. Each frame, that text is checked for the death string, and any active win screen is
 * faded in. The static winText is set by PlayerController.Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterScript : MonoBehaviour
{
    public Text Post;
    public GameObject wumpusPannel;
    public Text wumpusText;
    private Transform player;
    private Transform wumpus;
    public static Text winText;
    public AudioSource Death;
    bool dead;

    public string message = "You Smell a wumpus";
// Start is called before the first frame update
void Start()
    {
         player = GameObject.FindGameObjectWithTag("Player").transform;
         wumpus = GameObject.FindGameObjectWithTag("Enemy").transform;
        wumpusPannel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Update still runs while timeScale is 0, so alpha keeps rising by 0.01 per frame: from 0
        // it is fully opaque after 100 frames.
        if (Post.text == "YOU'RE DEAD!!!!!")
        {
            wumpusPannel.SetActive(true);
            wumpusPannel.GetComponent<Image>().color = new Color(wumpusPannel.GetComponent<Image>().color.r, wumpusPannel.GetComponent<Image>().color.g, wumpusPannel.GetComponent<Image>().color.b, wumpusPannel.GetComponent<Image>().color.a + 0.01f);
            wumpusText.color = new Color(wumpusText.color.r, wumpusText.color.g, wumpusText.color.b, wumpusText.color.a + 0.01f);
            // The dead flag makes the sound play only once, even after it finishes.
            if (Death != null && !Death.isPlaying && !dead)
            {
                Death.Play();
                dead = true;
            }
            Time.timeScale = 0;
        }

        // FindGameObjectWithTag returns only active objects, so this fades only after RoomScript
        // activates the win screen.
        GameObject WinScreen = GameObject.FindGameObjectWithTag("WinScreen");
        if (WinScreen)
        {
             WinScreen.GetComponentInChildren<Image>().color = new Color(WinScreen.GetComponentInChildren<Image>().color.r, WinScreen.GetComponentInChildren<Image>().color.g, WinScreen.GetComponentInChildren<Image>().color.b, WinScreen.GetComponentInChildren<Image>().color.a + 0.01f);

            winText.color = new Color(winText.color.r, winText.color.g, winText.color.b, winText.color.a + 0.01f);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Post.text = message;
        }
    }
}
