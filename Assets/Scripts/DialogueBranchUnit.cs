/*
 * Extends a dialogue message with two choice labels and the flag each choice leads to;
 * setDialogueBranchUnit fills the base message fields first, then the branch fields.
 */
using System.Xml.Serialization;

public class DialogueBranchUnit : DialogueUnit
{
    public string leftBranchMessage;
    public string rightBranchMessage;
    public float nextFlagLeft;
    public float nextFlagRight;

    public DialogueBranchUnit()
    {
        /* Used By XmlSerializer */
    }

    public void setDialogueBranchUnit(string leftBranchMessage, 
        string rightBranchMessage, float nFL, float nFR,
        bool isLeft, SpriteExpression expression, string message)
    {
        setDialogueUnit(isLeft, expression, message);
        this.leftBranchMessage = leftBranchMessage;
        this.rightBranchMessage = rightBranchMessage;
        // nFL and nFR pair with the left and right labels; DialogueNode reads them as its main and
        // alternate next flags.
        nextFlagLeft = nFL;
        nextFlagRight = nFR;
    }

    public float getNextFlagLeft()
    {
        return nextFlagLeft;
    }

    public float getNextFlagRight()
    {
        return nextFlagRight;
    }
}
