using TMPro;
using UnityEngine;

public class RoomInfoUI : MonoBehaviour
{

    public GameObject myPanel;
    public TextMeshProUGUI roomText;

    //displays a specific string in the object roomText if roomText isn't null
    public void updateRoomText(string roomText)
    {
        // null hides the panel, and any non-null string, even an empty one, shows it. SetActive is
        // only called when the state changes.
        bool isEnabled = myPanel.activeInHierarchy;
        //if roomText is null hide the roomInfo panel
        if(roomText == null && isEnabled)
        {
            showPanel(false);
        }
        else if(roomText != null)
        {
            if(!isEnabled)
            {
                showPanel(true);
            }
            this.roomText.text = roomText;
        }
    }

    //hides and shows the panel
    private void showPanel(bool willShow)
    {
        myPanel.SetActive(willShow);
    }
}
