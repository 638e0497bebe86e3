/*
 * Checks the word game through one static Host, typing the commands a player would and then
 * reading the scene's objects and the saved PlayerPrefs. Each test loads its own scene before
 * asserting, because the host keeps whatever scene the test before it left. Open sets the saved
 * progress, switches and word, then loads the word scene; Spell solves the current word by swaps,
 * using Tiles to read the board and Word to read the answer the saved index points to. Every
 * PlayerPrefs change is written to PlayerPrefs.txt in the current folder, so saved state outlasts
 * a run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Drives the game's classes through the scenes and commands of example/, as a player would.
// All tests are in this one class: they share Unity's static state, so they run one at a time.
public class GameTests
{
    /// <summary>
    /// Indexes 0 and 1 are progress and switches; Keys[letters - 1] is the saved word index for
    /// that length, firstQN for 3 letters up to seventhQN for 9.
    /// </summary>
    private static readonly string[] Keys = { "levelNum", "switchNum", "firstQN", "secondQN", "thirdQN", "fourthQN", "fifthQN", "sixthQN", "seventhQN" };

    private static readonly Host host = new Host();

    private InstantiateLetters Words => host.words;

    // Opens the word scene from PlayerPrefs set here: progress, switches, and the word left unspelled there, if any.
    private void Open(int letters, int progress, int? word = null, int switches = 3)
    {
        foreach (string key in Keys)
        {
            PlayerPrefs.DeleteKey(key);
        }
        PlayerPrefs.SetInt("levelNum", progress);
        PlayerPrefs.SetInt("switchNum", switches);
        if (word != null)
        {
            PlayerPrefs.SetInt(Keys[letters - 1], word.Value);
        }
        host.Do("play " + letters);
    }

    private string Tiles()
    {
        // The first character of each slot's tile name, so "A(Clone)" reads as A; a slot without a
        // tile throws.
        return string.Concat(Words.parent.Select(p => p.transform.GetChild(0).name[0]));
    }

    private string Word()
    {
        // The saved index is read after the scene opens; correctAnswers holds "WORD,hint", so the
        // part before the comma is the word.
        return Words.correctAnswers[PlayerPrefs.GetInt(Keys[Words.parent.Length - 1])].Split(',')[0];
    }

    // Drags tiles into place, one swap at a time, until the word of the scene is spelled.
    private void Spell()
    {
        string word = Word();
        for (int i = 0; i < word.Length; i++)
        {
            int from = Enumerable.Range(i, word.Length - i).First(k => Tiles()[k] == word[i]);
            if (from != i)
            {
                host.Do("drag " + (from + 1) + " " + (i + 1));
            }
        }
        Assert.Equal(word, Tiles());
    }

    [Fact]
    public void WordSceneOpensOnOneOfItsWords()
    {
        // With no saved word given, the test reads firstQN after loading to find which word it
        // got.
        Open(3, 0);

        int saved = PlayerPrefs.GetInt("firstQN");
        Assert.Equal(Words.correctAnswers[saved].Split(',')[1], Words.hintText.text);
        Assert.Equal(string.Concat(Words.myThreeLetters[saved].threeLetters), Tiles());
        Assert.Equal(Tiles(), string.Concat(Words.answerLetterText.Select(t => t.text)));
        Assert.Equal("1/5", Words.levelText.text);
        Assert.Equal("3x", Words.switchText.text);
        Assert.Equal("0", Words.goldText.text);
        Assert.Equal(string.Empty, Words.correctText.text);
    }

    [Fact]
    public void DraggingATileOntoAnotherSlotSwapsThem()
    {
        Open(3, 0, 0);
        string tiles = Tiles();

        host.Do("drag 1 3");

        Assert.Equal(new string(new[] { tiles[2], tiles[1], tiles[0] }), Tiles());
        Assert.Equal(1, host.cardShuffle.timesPlayed);

        // Dropping a tile on its own slot keeps the order yet still plays the shuffle.
        host.Do("drag 2 2");

        Assert.Equal(new string(new[] { tiles[2], tiles[1], tiles[0] }), Tiles());
        Assert.Equal(2, host.cardShuffle.timesPlayed);

        host.Do("drag 1 3");
        host.Do("drag 1 1");

        Assert.Equal(tiles, Tiles());
        // The scene has three slots, so slot 4 is refused.
        Assert.StartsWith("there is no tile", host.Do("drag 1 4"));
    }

    [Fact]
    public void SpellingTheWordIsCorrectAndSaved()
    {
        Open(3, 2, 0);

        Spell();

        Assert.Equal("CORRECT", Words.correctText.text);
        Assert.Equal("30", Words.goldText.text);
        Assert.True(Words.nextButton.activeSelf);
        Assert.False(Words.questionMark.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("levelNum"));
        Assert.False(PlayerPrefs.HasKey("firstQN"));
        Assert.Equal(1, Words.correctSound.timesPlayed);

        string tiles = Tiles();
        // Once the word is solved, a drag leaves the tiles as they are.
        host.Do("drag 1 2");

        Assert.Equal(tiles, Tiles());
    }

    [Fact]
    public void NextGoesThroughTheLevelToItsEnd()
    {
        Open(3, 0);
        Assert.Equal("the next button is not shown", host.Do("next"));

        for (int i = 1; i <= 5; i++)
        {
            Assert.Equal(i + "/5", Words.levelText.text);
            Assert.False(Words.levelEndPanel.activeSelf);
            string hint = Words.hintText.text;
            Spell();
            host.Do("next");
            if (i < 5)
            {
                Assert.NotEqual(hint, Words.hintText.text);
            }
        }

        Assert.True(Words.levelEndPanel.activeSelf);
        Assert.False(Words.hintGO.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("levelNum"));
    }

    [Fact]
    public void SwitchGivesANewWordWhileSwitchesLast()
    {
        Open(3, 0, 0, 1);
        string hint = Words.hintText.text;

        host.Do("switch");

        Assert.NotEqual(hint, Words.hintText.text);
        Assert.Equal("0x", Words.switchText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("switchNum"));
        Assert.Equal("1/5", Words.levelText.text);

        hint = Words.hintText.text;
        host.Do("switch");

        Assert.Equal(hint, Words.hintText.text);

        host.Do("add switch");

        Assert.Equal("1x", Words.switchText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("switchNum"));

        // After spelling, switch changes neither the word nor the count: hint still holds the
        // current word's hint, taken after the first switch.
        Spell();
        host.Do("switch");

        Assert.Equal(hint, Words.hintText.text);
        Assert.Equal("1x", Words.switchText.text);
    }

    [Fact]
    public void UnspelledWordComesBackWhenItsSceneOpensAgain()
    {
        // Nine letters at progress 75 with no saved word; leaving through the menu and playing 9
        // again must bring back the same word and tiles.
        Open(9, 75);
        string hint = Words.hintText.text;
        string tiles = Tiles();

        host.Do("menu");
        host.Do("play 9");

        Assert.Equal(hint, Words.hintText.text);
        Assert.Equal(tiles, Tiles());
    }

    [Theory]
    [InlineData(5, 2)]
    [InlineData(15, 3)]
    [InlineData(30, 4)]
    [InlineData(45, 5)]
    [InlineData(60, 6)]
    [InlineData(75, 7)]
    public void MenuUnlocksALevelOnceTheOneBeforeIsDone(int progress, int unlocked)
    {
        // One short of the threshold leaves one button fewer unlocked: for (15, 3), levelNum 14
        // unlocks two buttons and 15 unlocks three.
        PlayerPrefs.SetInt("levelNum", progress - 1);
        host.Do("menu");

        Assert.Equal(Enumerable.Range(0, 7).Select(i => i < unlocked - 1 ? "unlocked" : "locked"), host.menu.menuButtons.Select(b => b.sprite.name));

        PlayerPrefs.SetInt("levelNum", progress);
        host.Do("menu");

        Assert.Equal(Enumerable.Range(0, 7).Select(i => i < unlocked ? "unlocked" : "locked"), host.menu.menuButtons.Select(b => b.sprite.name));
    }

    [Fact]
    public void OptionsPanelTogglesClosesAndRestartsProgress()
    {
        PlayerPrefs.SetInt("levelNum", 30);
        host.Do("menu");
        Assert.False(host.options.optionsPanel.activeSelf);

        host.Do("options");
        Assert.True(host.options.optionsPanel.activeSelf && host.options.optionsNav.activeSelf);
        // A second options closes both, and close options on a closed panel keeps it closed.
        host.Do("options");
        Assert.False(host.options.optionsPanel.activeSelf || host.options.optionsNav.activeSelf);
        host.Do("options");
        host.Do("close options");
        Assert.False(host.options.optionsPanel.activeSelf || host.options.optionsNav.activeSelf);
        host.Do("close options");
        host.Do("options");
        Assert.True(host.options.optionsPanel.activeSelf);

        host.Do("restart");

        Assert.Equal(0, PlayerPrefs.GetInt("levelNum"));
        Assert.Equal("locked", host.menu.menuButtons[1].sprite.name);
    }

    // The level's text and end from the saved progress, and the gold of a word, for each length.
    [Theory]
    [InlineData(3, 4, "5/5", "30", true)]
    [InlineData(3, 20, "1/5", "30", false)]
    [InlineData(4, 5, "1/10", "40", false)]
    [InlineData(4, 30, "1/10", "40", false)]
    [InlineData(4, 14, "10/10", "40", true)]
    [InlineData(5, 29, "15/15", "50", true)]
    [InlineData(6, 44, "15/15", "60", true)]
    [InlineData(7, 59, "15/15", "70", true)]
    [InlineData(8, 74, "15/15", "80", true)]
    [InlineData(9, 89, "15/15", "90", true)]
    public void LevelTextEndAndGoldFollowProgressAndLength(int letters, int progress, string level, string gold, bool ends)
    {
        // The rows expect the last progress of each length's range to show the full count and end
        // the level, as 4 letters at 14 shows 10/10, and a progress outside it, as 3 letters at
        // 20, to show 1; gold is ten per letter in every row.
        Open(letters, progress);
        Assert.Equal(level, Words.levelText.text);

        Spell();
        Assert.Equal(gold, Words.goldText.text);
        host.Do("next");

        Assert.Equal(ends, Words.levelEndPanel.activeSelf);
        Assert.Equal(ends, !Words.hintGO.activeSelf);
    }
}
