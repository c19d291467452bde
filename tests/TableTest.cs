/*
 * Plays the built scene through text commands and checks the rendered screen text. Each command is
 * followed by three frames before the screen is read. Parallel runs are off because the tests
 * reach the table and engine through static members.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// through the scene that the example builds, as a player types the commands
public class TableTest {
    /// <summary>
    /// Only the screen after the last command is returned.
    /// </summary>
    private static string Play(params string[] commands) {
        foreach (string command in commands) {
            Table.Do(command);
            Table.Frames(3);
        }
        return Table.Screen();
    }

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a freshly built table.
    /// </summary>
    public TableTest() {
        Table.Build();
    }

    [Fact]
    public void AddedPlayersShowAsRowsUntilTheListIsFull() {
        // The prompt depends on the system language, so the expected text is taken from
        // LanguageManager rather than written out.
        Assert.StartsWith("Lan | win 0 | \"" + LanguageManager.getInstance().guideClickToBet() + "\" |\n", Play("add Lan"));
        // Once a second player is added, the first row's prompt is empty.
        Assert.StartsWith("Lan | win 0 | \"\" |\nMinh | win 0 | \"\" |\n\n", Play("add Minh"));

        Play("add A", "add B", "add C", "add D");
        // Six adds leave five rows and remove the add button, so the list stops at five players.
        Assert.Equal(5, Table.Screen().Split('\n').Count(line => line.Contains("| win")));
        Assert.Null(Engine.Active<UnityEngine.UI.Button>().FirstOrDefault(button => button.gameObject.name == "addPlayerBtn"));
    }

    [Fact]
    public void ChipsDialogPlacesAndCancelsBets() {
        Assert.Contains("chips: bau 0 cua 0 tom 0 ca 0 nai 0 ga 0\n", Play("add Lan", "click Lan/betBtn"));

        // a chip before an animal flashes every frame and changes no amount
        Table.Do("click _500");
        Assert.Contains("chips: bau 0* cua 0* tom 0* ca 0* nai 0* ga 0*\n", Table.Screen());
        // One more frame clears the marks again.
        Table.Frames(1);
        Assert.Contains("chips: bau 0 cua 0 tom 0 ca 0 nai 0 ga 0\n", Table.Screen());

        // Each chip adds its value to the animal clicked before it, so 500 goes on nai and 1 on
        // cua; Done keeps them.
        Assert.Equal("Lan | win 0 | \"\" | 1 [cua] 500 [nai]\n\n", Play("click nai", "click _500", "click cua", "click _1", "click Done"));
        // Cancel drops the 5 on ga, so the row is unchanged.
        Assert.Equal("Lan | win 0 | \"\" | 1 [cua] 500 [nai]\n\n", Play("click Lan/betBtn", "click ga", "click _5", "click Cancel"));
    }

    [Fact]
    public void RollPaysWhatTheDiceShow() {
        Play("add Lan", "add Minh", "click Lan/betBtn", "click nai", "click _500", "click cua", "click _1", "click Done");
        string screen = Play("click XocBau");

        // All three dice must be asleep before their values are read.
        Assert.Equal(3, Engine.Active<Rigidbody>().Count(body => body.IsSleeping()));
        string[] rolled = Engine.Active<DisplayCurrentDiceValue>().Select(dice => dice.value).ToArray();
        Assert.Equal(3, rolled.Length);
        Assert.All(rolled, value => Assert.Contains(value, Table.animals));
        int nai = rolled.Count(value => value == "nai"), cua = rolled.Count(value => value == "cua");
        // Each matching die pays the stake once and an unmatched stake is lost; for example, nai,
        // nai, tom gives 2 * 500 - 1 = 999.
        int win = (nai > 0 ? nai * 500 : -500) + (cua > 0 ? cua : -1);
        // An asterisk marks each bet whose animal was rolled, and Minh, with no bets, stays at 0.
        Assert.Equal("Lan | win " + win + " | \"\" | 1 [cua]" + (cua > 0 ? "*" : "") + " 500 [nai]" + (nai > 0 ? "*" : "") + "\n"
            + "Minh | win 0 | \"\" |\ndice: " + string.Join(" ", rolled) + "\n\n", screen);
    }

    [Fact]
    public void EscapeOpensTheExitDialogAndOkQuits() {
        Assert.Equal("exit dialog: okButton cancelButton\n\n", Play("key Escape"));
        // Cancel closes the dialog and leaves an empty screen.
        Assert.Equal("\n", Play("click cancelButton"));
        // OK quits the application, which shows as Engine.quit.
        Play("key Escape", "click okButton");
        Assert.True(Engine.quit);
    }
}
