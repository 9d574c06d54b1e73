using TMPro;
using UnityEngine;

public class MenuUI : MonoBehaviour
{

    public GameObject Menu;
    public GameObject EndScreenCanvas;
    public TextMeshProUGUI EndScreenMessage;
    public AudioSource MenuMusic;

    private bool isEnabled = true;
    private bool isEndScreenEnabled;
    private bool isSelectPressed;

    // Start is called before the first frame update
    void Start()
    {
        hideEndScreen();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //get whether or not the menu is being shown
    public bool getEnabled()
    {
        return isEnabled;
    }

    //get whether or not the endScreen is being shown
    public bool getEndScreenEnabled()
    {
        return isEndScreenEnabled;
    }

    //shows the main menu and plays the menu music
    public void showMenu()
    {
        Menu.SetActive(true);
        MenuMusic.Play();
        isEnabled = true;
    }

    //hides the main menu
    public void hideMenu()
    {
        MenuMusic.Stop();
        Menu.SetActive(false);
        isEnabled = false;
        hideEndScreen();
        isSelectPressed = false;
    }

    //used to start a new game or continue to the next cave
    public bool getMenuInput()
    {
        // Latches: once Select is pressed this keeps returning true until hideMenu or
        // hideEndScreen clears it, so callers can poll it every frame.
        if (!isSelectPressed)
        {
            if (Input.GetButtonDown("Select"))
            {
                isSelectPressed = true;
            }
        }
        return isSelectPressed;
    }


    //shows the results from the player who has successfully defeated the wumpus or used all their lives
    public void showEndScreen(ScoreInfo score)
    {
        //if the player successfully defeated the wumpus add their score
        if(score.getTotalScore() > 0)
        {
            // Only the score picks the message. Any positive total shows the victory text, and
            // zero the defeat text.
            EndScreenMessage.text = "Score: " + score.getTotalScore()
            + "\nCongratulations! You have successfully defeated the Wumpus!";
        }
        else
        {
            //if the player has used up all their resources they have lost
            EndScreenMessage.text = "Score: 0 " +
                "\nThe Wumpus has bested another traveler...";
        }
        // showMenu also sets isEnabled, so while this screen is up both flags are true and the
        // menu music plays.
        showMenu();
        isEndScreenEnabled = true;
        EndScreenCanvas.SetActive(true);
    }

    //hides the end screen
    public void hideEndScreen()
    {
        isEndScreenEnabled = false;
        EndScreenCanvas.SetActive(false);
        isSelectPressed = false;
    }
}
