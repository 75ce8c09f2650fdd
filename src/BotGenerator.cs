using UnityEngine;

/// <summary>
/// Picks the bot the player texts with, once a game, from names one a line.
/// </summary>
public class BotGenerator : MonoBehaviour
{
    public TextAsset names;

    public static Bot reciever;

    void Awake()
    {
        if (reciever == null)
        {
            string[] all = names.text.Trim().Split('\n');
            reciever = new Bot { name = all[Random.Range(0, all.Length)].Trim() };
        }
    }
}

/// <summary>
/// The bot the player texts with.
/// </summary>
public class Bot
{
    public string name;
}
