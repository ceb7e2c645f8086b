using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One class, since Click keeps its picks in static state. Each test loads the example's scene and
/// runs the real Click and Twinkle on the stand-in's frames of 0.5 s.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // xUnit builds a new instance for each test, so each test gets its own scene.
        Engine.Load(Program.Scene());
    }

    private static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame(0.5f);
    }

    /// <summary>
    /// A word that names no button clicks (0, 5, 0), which no collider covers.
    /// </summary>
    private static void Press(string word) => Engine.Frame(0.5f, Program.PointAt(word));

    private static SpriteRenderer Sprite(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>();

    /// <summary>
    /// The fruit index drawn for each row, read from the sprites with sortingOrder 1.
    /// </summary>
    private static int[] Chosen() => Enumerable.Range(1, 3)
        .Select(row => Enumerable.Range(0, 7).Single(f => Sprite($"{Program.Fruits[f]} {row}").sortingOrder == 1)).ToArray();

    private static string[] Markers() =>
        GameObject.FindGameObjectsWithTag("Btn").Select(m => $"{m.name} {m.transform.position}").ToArray();

    [Fact]
    public void PickRecordsThreeFruitsInOrderWithMarkersAtTheHitPoints()
    {
        Press("apple");
        // A miss is expected to record nothing. Cherry, the fourth fruit, is expected to be
        // ignored because three are already picked.
        Press("nothing");
        Press("kiwi");
        Press("lemon");
        Press("cherry");
        Assert.Equal(new[] { 0, 2, 6 }, Click.getAnswer());
        // Button i stands at x = 2i, so kiwi (index 2) is at 4. The z of -0.5 is the front face of
        // a unit box at z 0.
        Assert.Equal(new[] { "Btn1(Clone) (0, -5, -0.5)", "Btn2(Clone) (4, -5, -0.5)", "Btn3(Clone) (12, -5, -0.5)" }, Markers());
    }

    [Fact]
    public void ResetEmptiesThePicksAndMarkersAndStartsAgainAtTheFirst()
    {
        Press("apple");
        Press("kiwi");
        Press("reset");
        // 99 marks an empty slot.
        Assert.Equal(new[] { 99, 99, 99 }, Click.getAnswer());
        Assert.Empty(Markers());
        Press("lemon");
        Assert.Equal(new[] { 6, 99, 99 }, Click.getAnswer());
        Assert.Equal(new[] { "Btn1(Clone) (12, -5, -0.5)" }, Markers());
    }

    [Fact]
    public void RoundStartBringsOneFruitOfEachRowToTheFront()
    {
        Run(1);
        var inFront = Enumerable.Range(1, 3).Select(row => Program.Fruits.Count(fruit => Sprite($"{fruit} {row}").sortingOrder == 1));
        Assert.Equal(new[] { 1, 1, 1 }, inFront);
    }

    [Fact]
    public void FlashFollowsTheThirteenSecondSchedule()
    {
        string seen = "";
        for (int i = 0; i < 26; i++)
        {
            Run(1);
            var chosen = Chosen();
            // Chosen is read every frame, so "W" means all three currently chosen sprites are
            // white.
            seen += Enumerable.Range(0, 3).All(row => Sprite($"{Program.Fruits[chosen[row]]} {row + 1}").color.Equals(Color.white)) ? "W" : "B";
        }
        Assert.Equal("BBWWBBWWBBWWWWBBBBBBWWWWWW", seen);
    }

    [Fact]
    public void AnswerMarksEachPositionRightOrWrong()
    {
        Run(1);
        var chosen = Chosen();
        Press(Program.Fruits[chosen[0]]);
        Press(Program.Fruits[chosen[1]]);
        // Adding 1 mod 7 picks a different fruit, wrapping 6 to 0.
        Press(Program.Fruits[(chosen[2] + 1) % 7]);
        // With the four earlier frames this makes 20 frames, or 10 s, and the marks are still
        // clear. The next frame lights them.
        Run(16);
        Assert.Equal(default, Sprite("correct").color);
        Run(1);
        var lit = new[] { "correct", "correct (1)", "correct (2)", "wrong", "wrong (1)", "wrong (2)" }
            .Where(mark => Sprite(mark).color.Equals(Color.white));
        Assert.Equal(new[] { "correct", "correct (1)", "wrong (2)" }, lit);
    }

    [Fact]
    public void RestartReloadsTheSceneWithoutMarkersOrPicks()
    {
        Press("apple");
        Press("kiwi");
        Press("lemon");
        var twinkle = GameObject.Find("Twinkle");
        // Three presses plus 23 frames reach 13 s without a reload. The reload lands at the end of
        // the next frame.
        Run(23);
        Assert.Same(twinkle, GameObject.Find("Twinkle"));
        Run(1);
        Assert.NotSame(twinkle, GameObject.Find("Twinkle"));
        Assert.Empty(Markers());
        // The new Twinkle starts and brings new fruits to the front.
        Run(1);
        Assert.Equal(3, Chosen().Length);
        Assert.Equal(new[] { 99, 99, 99 }, Click.getAnswer());
    }
}
