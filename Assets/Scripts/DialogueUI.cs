using UnityEngine;

public class DialogueUI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Building the dialogue loads its file; the result is not kept.
        new Dialogue(Interlocutors.PLAYER_BAT1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
