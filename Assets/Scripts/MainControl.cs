using System;
using UnityEngine;

public class MainControl : MonoBehaviour
{
    System.Random rand = new System.Random();
    public GameControl myGameControl;
    public MenuUI myMenu;

    // Start is called before the first frame update
    void Start()
    {
        //set the game to start in a paused state
        myGameControl.pauseGame();
        //show the main menu
        myMenu.showMenu();
    }

    // Update is called once per frame
    void Update()
    {
        // The end screen also shows the menu, so it must be checked first. Its Select press only
        // hides it, and a fresh press is needed to start a game.
        if (myMenu.getEndScreenEnabled())
        {
            //the game is over so get the input to hide the end screen
            if (myMenu.getMenuInput())
            {
                myMenu.hideEndScreen();
            }
        }
        else if(myMenu.getEnabled())
        {
            //the game just started so show the menu
            if (myMenu.getMenuInput())
            {
                //get input from the menu to hide the menu and start the game
                myMenu.hideMenu();
                myGameControl.createNewGame("Exorcist");
                // Unpause last, once the new game exists.
                myGameControl.unpauseGame();
            }
        }
    }

    public void showEndScreen(ScoreInfo playerScore)
    {

        myMenu.showEndScreen(playerScore);
    }
}
