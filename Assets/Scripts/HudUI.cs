/*
 * Writes the talisman, turn, essence and room counters into on-screen text, and wraps the screen
 * fader's coroutines so callers can yield until a fade ends.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class HudUI : MonoBehaviour
{
    public ScreenFaderUI myScreenFader;
    public TextMeshProUGUI displayTalismans;
    public TextMeshProUGUI displayTurns;
    public TextMeshProUGUI displayScore;
    public TextMeshProUGUI displayRoomNumber;

    /// <summary>
    /// Shared by every instance; while true, updateRoomNumber leaves the room text as it was.
    /// </summary>
    private static bool hideRoomNumber = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void setUpdate(bool isEnabled)
    {
        enabled = isEnabled;
    }

    public void updateDisplay(int numberOfTalismans, int numberOfTurns, int score)
    {
        displayTalismans.text = "Talismans: " + numberOfTalismans;
        displayTurns.text = "Turns: " + numberOfTurns;
        displayScore.text = "Essence: " + score;
    }

    public void updateRoomNumber(int roomNumber)
    {
        if (!hideRoomNumber)
        {
            displayRoomNumber.text = "Room: " + roomNumber;
        }
    }

    public IEnumerator fadeToTransparent()
    {
        // Yielding on the nested coroutine holds the caller until the fader's own coroutine
        // completes.
        yield return StartCoroutine(myScreenFader.fadeToTransparent());
    }

    public IEnumerator fadeToBlack()
    {
        yield return StartCoroutine(myScreenFader.fadeToBlack());
    }
}
