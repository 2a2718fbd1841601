/*
 * After each frame's movement, snaps the camera to the player's room corner plus a fixed offset.
 */
using UnityEngine;

//camera following player
public class CompleteCameraController : MonoBehaviour
{
    Vector3 offset;
    public Transform player;
    void LateUpdate()
    {
        transform.position = (Vector3)RoomScript.CurrantRoom(player.position) + new Vector3(22, 20, -10);
    }
}
