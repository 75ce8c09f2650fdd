/*
 * Plays full rounds through Host and checks the screen by object name. Static fields outlive scene
 * loads, so the constructor resets every one the game keeps between rounds and then asks for scene
 * 1, which the first frame builds. Find looks only in Engine.objects, which after a load holds
 * just the current scene.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using static ConvoGenerator;

/// <summary>
/// Plays the host's scenes through the engine's frames; each test starts a new game.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        allSenderLines.Clear();
        allRecieverLines.Clear();
        currentSenderIndex = currentRecieverIndex = 0;
        senderOutOfLines = recieverOutOfLines = false;
        gameHistory.Clear();
        StringCompare.accuracy = 0;
        StringCompare.averagePercentages.Clear();
        BotGenerator.reciever = null;
        Time.timeScale = 1;
        // Asked for last, so the scene is built on the clean state; a reply can leave timeScale at
        // 0, hence its reset above.
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Returns null when no object has the name, so Text then throws.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    static string Text(string name) => Find(name).GetComponent<TextMeshProUGUI>().text;

    [Fact]
    public void RightLineGetsTheBotsLineAndTheNext()
    {
        Host.Play("are you free tonight");
        Assert.Equal("yes what is the plan", Text("Reply"));
        Assert.Equal(BotGenerator.reciever.name, Text("Name"));
        Assert.False(Find("Failed").activeSelf);
        Assert.Equal("pizza at my home", Text("TextField"));
    }

    [Fact]
    public void WrongLineFailsAndIsTypedAgain()
    {
        // The reply is random, so a few rounds show whether an empty one can come.
        for (int i = 0; i < 16; i++)
        {
            Host.Play("");
            Assert.True(Find("Failed").activeSelf);
            Assert.NotEmpty(Text("Reply"));
            // Contains checks the reply is a substring of the replies file.
            Assert.Contains(Text("Reply"), Object.FindObjectOfType<StringCompare>().txts.text);
            Assert.Equal("are you free tonight", Text("TextField"));
        }
    }

    [Fact]
    public void LastLinePassingCompletesWithTheMeanAccuracy()
    {
        // The last line's tag, typed as it is, is kept and passes.
        foreach (string line in new[] { "are you free tonight", "", "pizza at my home", "see you <sprite=1>" })
            Host.Play(line);
        // Lets at least one more frame run after the last round.
        Host.Run(1);
        // One entry per round, the failed empty line included.
        Assert.Equal(4, StringCompare.averagePercentages.Count);
        Assert.Equal("75%", Text("Accuracy"));
        Assert.Equal(new List<float> { 75 }, gameHistory);
    }

    [Fact]
    public void RestartHidesTheReplyAndReadsTheRoundAgain()
    {
        // Carries out the pending load before the phone is looked up.
        Host.Run(2);
        StringCompare phone = Object.FindObjectOfType<StringCompare>();
        Find("Bubble").SetActive(true);
        // Nulling the array shows whether the restart reads it again from the player's
        // TextMessage.
        phone.originalParsedMessage = null;
        Host.Play("/restart");
        Assert.False(Find("Bubble").activeSelf);
        Assert.Same(phone.startMess.originalParsedMessage, phone.originalParsedMessage);
    }

    [Fact]
    public void WordsLettersAndTagsDecideEachRound()
    {
        Host.Play("are you frog tonight"); // frog has 2 of 4 letters: 3 of 4 words still pass
        Host.Play("pizza on me hose"); // hose has 3 of 4 letters: 2 of 4 words fail
        Host.Play("pizza at my home");
        Host.Play("see you <sprite=2>"); // a differing tag fails, and the last line comes again
        Assert.Equal("see you <sprite=1>", Text("TextField"));
        // The last entry, 2/3, is two matching words of the line's three.
        Assert.Equal(new List<float> { 0.75f, 0.5f, 1, 2 / 3f }, StringCompare.averagePercentages);
    }

    [Fact]
    public void WireWalkerMovesBetweenWiresAndTheGraphicsFollow()
    {
        SceneManager.LoadScene(2);
        Engine.Frame(Host.Step);
        PlayerControllerWW player = Object.FindObjectOfType<PlayerControllerWW>();
        Transform graphics = player.objectGraphics.transform;
        // A set x shows the keys change only z.
        player.transform.position.x = 3;
        // "d" and "D" both parse as D; each move leaves the graphics strictly between their old z
        // and the new one after one frame.
        foreach ((string key, float z) in new[] { ("d", 2f), ("D", 4f), ("RightArrow", 4f), ("a", 2f), ("LeftArrow", 0f) })
        {
            float before = graphics.position.z;
            Host.Walk(key);
            Assert.Equal(new Vector3(3, 1, z), player.transform.position);
            Assert.InRange(graphics.position.z, System.Math.Min(before, z) + 0.01f, System.Math.Max(before, z) - 0.01f);
        }
        // "x" names no key, so these 120 frames only let the graphics catch up; comparing
        // two-decimal strings allows float rounding.
        for (int i = 0; i < 120; i++)
            Host.Walk("x");
        Assert.Equal(player.transform.position.ToString(), graphics.position.ToString());
    }
}
