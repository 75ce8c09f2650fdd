using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the conversation: the player's (sender) and the bot's (reciever) lines, alternating,
/// sender first, and which line of each is current.
/// </summary>
public class ConvoGenerator : MonoBehaviour
{
    public TextAsset convo;

    public static List<string> allSenderLines = new List<string>();
    public static List<string> allRecieverLines = new List<string>();
    public static int currentSenderIndex, currentRecieverIndex;
    public static string currentSenderLine, currentRecieverLine, realReply;
    public static bool senderOutOfLines, recieverOutOfLines;

    public static List<float> gameHistory = new List<float>();

    void Awake()
    {
        // The scene reloads every round, so the lines are read once a game.
        if (allSenderLines.Count == 0)
        {
            string[] lines = convo.text.Trim().Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                (i % 2 == 0 ? allSenderLines : allRecieverLines).Add(lines[i].Trim());
            }
            currentSenderLine = allSenderLines[0];
        }
    }

    // On the last line the index stays and the out-of-lines flag is set instead.
    public static void IncrementSenderLine()
    {
        if (currentSenderIndex < allSenderLines.Count - 1)
            currentSenderIndex++;
        else
            senderOutOfLines = true;
    }

    public static void IncrementRecieverLine()
    {
        if (currentRecieverIndex < allRecieverLines.Count - 1)
            currentRecieverIndex++;
        else
            recieverOutOfLines = true;
    }

    public static void AddGameHistoryAccuracy(float accuracy)
    {
        gameHistory.Add(accuracy);
    }
}
