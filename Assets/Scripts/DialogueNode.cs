/*
 * Holds one conversation step for XML storage: its messages, an optional branch, the flag it
 * belongs to and the flag to move to next.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class DialogueNode
{
    [XmlArray]
    public List<DialogueUnit> messages;

    public DialogueBranchUnit messageBranch;

    public bool hasBranch;
    public float flag;      // Conversation level
    public float nextFlagMain;

    private float nextFlagAlt;

    public DialogueNode()
    {
    }

    public void setDialogueNode(List<DialogueUnit> messages, DialogueBranchUnit messageBranch,
        bool hasBranch, float flag, float nextFlagMain)
    {
        this.messages = messages;
        this.messageBranch = messageBranch;
        this.hasBranch = hasBranch;
        this.flag = flag;
        this.nextFlagMain = nextFlagMain;
        // Runs last so that a branch's left flag overrides the nextFlagMain argument; e.g.
        // nextFlagMain 2 with a branch whose left flag is 3 stores 3.
        setBranchFlags();
    }

    /* Takes the next flags from the branch message if there is one */
    private void setBranchFlags()
    {
        if(messageBranch != null)
        {
            nextFlagMain = messageBranch.getNextFlagLeft();
            nextFlagAlt = messageBranch.getNextFlagRight();
        }
    }
}
