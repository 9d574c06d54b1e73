/*
 * Builds the dialogue for one Interlocutors value. It derives an XML path from the enum name, sets
 * display names for the left and right speakers, then deserializes the file into a list of
 * DialogueNode. Adding or removing a node rewrites the whole file from the in-memory list, but
 * only when the file already exists. A missing file is logged on load and is not created on save.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System;

public class Dialogue
{
    private Interlocutors interlocutors;
    private string filename;
    private string interlocutorLeftName;
    private string interlocutorRightName;

    [XmlArray]
    private List<DialogueNode> dialogueList = new List<DialogueNode>();

    public Dialogue(Interlocutors interlocutors)
    {
        this.interlocutors = interlocutors;
        // The path is relative to the process working directory; for PLAYER_BAT1 it becomes
        // Assets/Scripts/DialogueTexts/PLAYER_BAT1.xml.
        filename = "Assets/Scripts/DialogueTexts/"
            + Enum.GetName(typeof(Interlocutors), this.interlocutors) + ".xml";
        setInterlocutorNames();
        loadDialogueList();
    }

    /* Used only to create empty dialogue file */
    private void createDialogueListTEMP()
    {
        List<DialogueUnit> messages = new List<DialogueUnit>();
        DialogueUnit messageUnit = new DialogueUnit();
        // Seeds one placeholder node (an empty right-side message, no branch, flag 1, next flag
        // 2), saves it, then reloads the list from the file.
        messageUnit.setDialogueUnit(false, SpriteExpression.NORMAL, "");
        messages.Add(messageUnit);
        DialogueNode nodeTEMP = new DialogueNode();
        nodeTEMP.setDialogueNode(messages, null, false, 1f, 2f);
        addDialogueNode(nodeTEMP);
        loadDialogueList();
    }

    public void addDialogueNode(DialogueNode dNode)
    {
        dialogueList.Add(dNode);
        // Saves immediately, so each add rewrites the file with the full list.
        updateFile(false);
    }

    public void removeDialogueNode(DialogueNode dNode)
    {
        dialogueList.Remove(dNode);
        updateFile(true);
    }

    /* Loads the dialogue file as a list of DialogueNodes */
    private void loadDialogueList()
    {
        if (File.Exists(filename))
        {
            XmlSerializer serializer = new XmlSerializer(dialogueList.GetType());
            using StreamReader reader = new StreamReader(filename);
            // Replaces the in-memory list entirely with the file contents, so any nodes added
            // before this call are discarded.
            dialogueList = (List<DialogueNode>)serializer.Deserialize(reader);
            reader.Close();
        }
        else
        {
            UnityEngine.Debug.Log(filename + " file was not found.");
        }
    }

    /* Writes the current DialogueNode list into the file */
    public void updateFile(bool willOverwrite)
    {
        // Saving only overwrites a file that already exists; the StreamWriter truncates it before
        // the whole list is serialized.
        if (File.Exists(filename))
        {
            XmlSerializer serializer = new XmlSerializer(dialogueList.GetType());
            StreamWriter writer = new StreamWriter(filename);
            serializer.Serialize(writer, dialogueList);
            writer.Close();
        }
    }

    private void setInterlocutorNames()
    {
        InterlocutorNames leftName = InterlocutorNames.Unknown;
        InterlocutorNames rightName = InterlocutorNames.Unknown;

        // Only the two PLAYER_BAT values map to names; any other value keeps Unknown on both
        // sides, which displays as "???".
        switch (interlocutors)
        {
            case Interlocutors.PLAYER_BAT1:
                leftName = InterlocutorNames.Djohnny;
                rightName = InterlocutorNames.Scooter;
                break;
            case Interlocutors.PLAYER_BAT2:
                leftName = InterlocutorNames.Djohnny;
                rightName = InterlocutorNames.Mia;
                break;
        }

        if (leftName == InterlocutorNames.Unknown)
        {
            interlocutorLeftName = "???";
        }
        else
        {
            interlocutorLeftName = getInterlocutorString(leftName);
        }

        if (rightName == InterlocutorNames.Unknown)
        {
            interlocutorRightName = "???";
        }
        else
        {
            interlocutorRightName = getInterlocutorString(rightName);
        }
    }

    private string getInterlocutorString(InterlocutorNames name)
    {
        // Returns the enum member's name as text, e.g. Djohnny.
        return Enum.GetName(typeof(InterlocutorNames), name);
    }
}
