using UnityEngine;

/// <summary>
/// The message the player types, split into words to compare with the current sender line.
/// </summary>
public class TextMessage : MonoBehaviour
{
    public string fullMessage = "";
    public string[] originalParsedMessage;
    public string[] parsedMessage;

    void Start()
    {
        originalParsedMessage = ConvoGenerator.currentSenderLine.Split(' ');
        parsedMessage = new string[originalParsedMessage.Length];
    }

    void Update()
    {
        foreach (char c in Input.inputString)
        {
            // Unity reports backspace as '\b'.
            if (c != '\b')
                fullMessage += c;
            else if (fullMessage.Length > 0)
                fullMessage = fullMessage.Substring(0, fullMessage.Length - 1);
        }

        // Written in place: StringCompare holds this same array.
        string[] words = fullMessage.Split(' ');
        for (int i = 0; i < parsedMessage.Length; i++)
        {
            parsedMessage[i] = i < words.Length ? words[i] : "";
        }
    }
}
