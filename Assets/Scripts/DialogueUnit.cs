/*
 * One serializable line of dialogue: which side speaks, the speaker's sprite expression and the
 * text, set together through setDialogueUnit.
 */
using System.Xml.Serialization;

public class DialogueUnit
{
    public bool isLeft;
    public SpriteExpression expression;
    public string message;

    public DialogueUnit()
    {
        /* Used by XmlSerializer */
    }

    public void setDialogueUnit(bool isLeft, SpriteExpression expression, string message)
    {
        this.isLeft = isLeft;
        this.expression = expression;
        this.message = message;
    }
}
