using UnityEngine;

public class RoomScript : MonoBehaviour
{
    public CompleteCameraController Follow;
    public Transform teleportPoint;


// Start is called before the first frame update
public void Start()
    {
        
    }
    public static Vector2 CurrantRoom(Vector2 pos)
    {
        // Rooms are 20 units wide, with edges at 5 plus multiples of 20. For example, (27,8) gives
        // room (20,0).
        return new Vector2(Mathf.Floor((pos.x-5) /20)*20, Mathf.Floor((pos.y -5)/ 20) * 20);
    }
    public static int RoomNumber(Vector2 pos)
    {
        // Columns add 1 and rows add 3, plus 5. For example, (27,8) gives 1 + 0 + 5 = 6.
        return Mathf.FloorToInt((pos.x - 5) / 20) + Mathf.FloorToInt((pos.y - 5) / 20) * 3+5;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        //if a player collides with the tile moves the player to a new tile and a new area
        if (collision.gameObject.tag == "Player")
        {
            // The door moves the player to its linked point in the next room.
            collision.transform.position = teleportPoint.transform.position;
        }
        else if (collision.gameObject.tag == "FiredArrow")
        {
            //if the arrow collides with the tile it checks if the wumpus is in hte room
            
            GameObject wumpus = GameObject.FindGameObjectWithTag("Enemy");
            // The wumpus is compared with the door's destination room, so an arrow hits the room
            // beyond the door it enters.
            if (wumpus != null && RoomScript.RoomNumber(wumpus.transform.position) == RoomScript.RoomNumber(teleportPoint.transform.position))
            {
                PlayerController.winScreen.SetActive(true);
                // The game UI is hidden so the win screen shows alone.
                GameObject.FindGameObjectWithTag("GameCanvas").SetActive(false);
                Destroy(wumpus);
            }
           
            // A fired arrow is removed whether it hits or misses.
            Destroy(collision.gameObject);
           
        }
       

    }
}
