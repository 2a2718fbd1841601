using UnityEngine;
using UnityEngine.UI;
//this script wiil generate all the posts for the post panel
public class BoxCreator : MonoBehaviour
{
    public GameObject canvas;
    public string[] PositiveValues;
    public string[] NegativeValue;
    public int PostNumber;
    public Text Post;
    public bool Positive;

    int positivePost;
    int negativePost;
    //Create an array with all the post options

    //Create wich post it will show
    //Change the post
    private void Start()
    {
        // These assignments replace anything set in the inspector.
        PositiveValues = new string[] { "You Find an Arrow", "You Feel A Draft", "You Smell a wumpus", "You Hear Flapping", "you shoot the wumpus. YOU WIN!"};
        NegativeValue = new string[] { "You Fall Down the pit. You Lose", "Out of Arrows", "Drats Missed", "You Die"};

        refresh();
    }

    public void refresh()
    {
        // PostNumber indexes PositiveValues, and negativePost indexes NegativeValue, so each must
        // stay within its own array's length.
        PostNumber = Random.Range(0, PositiveValues.Length);
        negativePost = Random.Range(0, NegativeValue.Length);
        // Random.Range with ints excludes the upper bound, giving -2 to 1. The check below passes
        // for 0 and 1, so a positive post has a one-in-two chance.
        positivePost = Random.Range(-2, 2);

        if (positivePost >-1)
        {
            Post.text = PositiveValues[PostNumber];
            Positive = true;
        }
        else
        {
            Post.text = NegativeValue[negativePost];
            Positive = false;
        }

    }
}
