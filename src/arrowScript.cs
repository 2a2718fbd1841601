/*
 * On touching an object tagged Arrow, hides it, adds one to the shared arrow count, refreshes the
 * label and plays the pickup sound.
 */
using UnityEngine;
using UnityEngine.UI;
public class arrowScript : MonoBehaviour
{
    int Arrow;
    public AudioSource PickUp;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Arrow")
        {
            other.gameObject.SetActive(false);
            PlayerController.arrows += 1;

            GameObject.Find("ArrowsText").GetComponent<Text>().text = "Arrows = " + PlayerController.arrows;

            PickUp.Play();
        }
    }
    
}
