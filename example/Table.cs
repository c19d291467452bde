// Does the engine's part: builds the scene that the scripts expect, wiring their public fields as
// Unity's inspector does, then plays it from typed commands and prints what the screen shows.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Table {
    /// <summary>
    /// The names are in the same order as the face offsets in Build, so entry i names the face at
    /// faces[i]. Screen also builds PokerChips field names from them, such as caText and caPanel,
    /// so each name must match such a pair of fields.
    /// </summary>
    public static readonly string[] animals = { "bau", "cua", "tom", "ca", "nai", "ga" };
    /// <summary>
    /// Holds the name from the last add command. Do sets it before clicking addPlayerBtn, and the
    /// button's listener reads it only when the click runs.
    /// </summary>
    private static string typedName;
    private static ListManager list;
    private static PokerChips pokerChips;
    private static ExitAppDialog exitAppDialog;
    private static Dices dices;

    static void Main() {
        Build();
        string line;
        // Ends at the end of input or once the game calls Application.Quit. Each command is
        // followed by three seconds of frames and one printed screen.
        while (!Engine.quit && (line = Console.ReadLine()) != null) {
            Do(line);
            // Three seconds is about 60 frames of 0.05 s. That is enough for a thrown die to lie
            // flat after its one second awake and then sleep.
            Frames(3);
            Console.Write(Screen());
        }
        if (Engine.quit) Console.WriteLine("the game quit");
    }

    // a new scene, as Unity loads it
    public static void Build() {
        Engine.Clear();
        // Clearing the prefs as well makes every Build start from the same state, whatever an
        // earlier scene saved.
        PlayerPrefs.DeleteAll();

        // prefabs stay out of the running scene, as prefab assets do
        GameObject prefabs = new GameObject("Prefabs");
        // Engine.Active skips anything under an inactive object, so the prefab scripts get no
        // frames and their buttons can't be clicked. A copy keeps each object's own active flag,
        // so it comes out active once it has a new, active parent.
        prefabs.SetActive(false);
        GameObject playerItem = Ui("PlayerItem", prefabs.transform);
        Ui("Text", Ui("betName", playerItem.transform, typeof(Button)).transform, typeof(Text));
        Ui("win_score", playerItem.transform, typeof(Text));
        Ui("Text", Ui("betBtn", playerItem.transform, typeof(Button), typeof(Image), typeof(PlayerBetClick)).transform, typeof(Text));
        Ui("BetLayer", playerItem.transform, typeof(Image)).GetComponent<Image>().enabled = false;
        GameObject betItem = Ui("BetItem", prefabs.transform);
        Ui("money", betItem.transform, typeof(Text));
        Ui("Image", betItem.transform, typeof(Image));
        GameObject dice = new GameObject("Dice", typeof(Rigidbody), typeof(DisplayCurrentDiceValue));
        dice.transform.SetParent(prefabs.transform);
        // Only bit 8 is set, matching the layer each face gets below. The raycast skips colliders
        // whose layer bit is not in the mask.
        dice.GetComponent<DisplayCurrentDiceValue>().diceLayerMaskValue = 1 << 8;
        // One unit vector per face: up, down, right, left, forward, back. Scaled by 0.5, they put
        // each face's collider on one side of a die one unit across.
        Vector3[] faces = { new Vector3(0, 1, 0), new Vector3(0, -1, 0), new Vector3(1, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 0, -1) };
        for (int i = 0; i < animals.Length; i++) {
            GameObject face = new GameObject(animals[i], typeof(SphereCollider), typeof(DiceValue));
            face.layer = 8;
            // A radius of 0.1 keeps the six spheres, each 0.5 from the centre, well apart from
            // each other.
            face.GetComponent<SphereCollider>().radius = 0.1f;
            face.GetComponent<DiceValue>().diceValue = animals[i];
            face.transform.SetParent(dice.transform);
            face.transform.localPosition = faces[i] * 0.5f;
        }

        new GameObject("ScoreManager", typeof(ScoreManager));
        new GameObject("GameTable", typeof(GameTable));
        dices = new GameObject("Dices", typeof(Dices), typeof(AudioSource)).GetComponent<Dices>();
        dices.dicePrefab = dice;

        GameObject canvas = Ui("Canvas", null);
        list = Ui("List", canvas.transform, typeof(ListManager)).GetComponent<ListManager>();
        ((RectTransform)list.transform).sizeDelta = new Vector2(200, 48);
        list.PlayerItemPrefab = playerItem;
        list.betItemPrefab = betItem;
        // Wire runs after both prefabs are set because it fills only fields that are still null.
        // addPlayerBtn and the list's other object fields become new objects under the canvas.
        Wire(list, canvas.transform);
        list.addPlayerBtn.onClick.AddListener(() => UnityEngine.Object.FindObjectOfType<ScoreManager>().addPlayer(typedName));
        Ui("XocBau", canvas.transform, typeof(Button)).GetComponent<Button>().onClick.AddListener(dices.XocBau);

        pokerChips = Ui("PokerChips", canvas.transform, typeof(PokerChips), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource)).GetComponent<PokerChips>();
        GameObject chipsPanel = Ui("ChipsPanel", pokerChips.transform);
        chipsPanel.SetActive(false);
        // Wire places the chip script's objects under this dialog, so they stay hidden with it
        // while ChipsPanel is inactive. Screen prints the chips line only once the dialog is
        // active in the hierarchy.
        pokerChips.dialog = Ui("dialog", chipsPanel.transform);
        Wire(pokerChips, pokerChips.dialog.transform);

        exitAppDialog = Ui("ExitAppDialog", canvas.transform, typeof(ExitAppDialog), typeof(Admanager)).GetComponent<ExitAppDialog>();
        // Set before Wire so that the Admanager on this object is used rather than a new one.
        exitAppDialog.admanager = exitAppDialog.GetComponent<Admanager>();
        exitAppDialog.dialog = Ui("dialog", exitAppDialog.transform);
        exitAppDialog.dialog.SetActive(false);
        Wire(exitAppDialog, exitAppDialog.dialog.transform);
    }

    private static GameObject Ui(string name, Transform parent, params Type[] components) {
        // RectTransform goes first in the type list, which makes the GameObject constructor use it
        // as the transform instead of a plain Transform.
        GameObject ui = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        ui.transform.SetParent(parent);
        return ui;
    }

    // fills each empty public field with an object of its name: a sprite, a panel with an Image, or a component
    private static void Wire(MonoBehaviour script, Transform parent) {
        foreach (FieldInfo field in script.GetType().GetFields()) {
            // Fields that already hold a value, and fields that are not Unity objects, such as
            // ints or strings, are left alone.
            if (field.GetValue(script) != null || !typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)) continue;
            if (field.FieldType == typeof(Sprite)) field.SetValue(script, new Sprite { name = field.Name });
            else if (field.FieldType == typeof(GameObject)) field.SetValue(script, Ui(field.Name, parent, typeof(Image)));
            else field.SetValue(script, Ui(field.Name, parent).AddComponent(field.FieldType));
        }
    }

    // add NAME, click PATH or key KEY
    public static void Do(string command) {
        // Splitting into at most two parts keeps the spaces in the rest, so "add red team" adds
        // the player "red team".
        string[] words = command.Split(' ', 2);
        if (words[0] == "add" && words.Length == 2) {
            typedName = words[1];
            Click("addPlayerBtn");
        } else if (words[0] == "click" && words.Length == 2) {
            Click(words[1]);
        } else if (words[0] == "key" && words.Length == 2) {
            // Enum.Parse throws on a name that KeyCode lacks. The key stays down only until the
            // end of the next frame, which sets it back to None.
            Engine.keyDown = Enum.Parse<KeyCode>(words[1]);
        } else {
            Console.WriteLine("commands: add NAME, click PATH, key Escape");
        }
    }

    private static void Click(string path) {
        // The leading slash makes the match cover whole names: "betBtn" matches
        // ".../PlayerItem/betBtn" but not a name ending in "xbetBtn". When several rows hold the
        // same path, the first active one in scene order is clicked.
        Button button = Engine.Active<Button>().FirstOrDefault(b => ("/" + Path(b.transform)).EndsWith("/" + path));
        if (button == null) Console.WriteLine("no active button " + path);
        else button.onClick.Invoke();
    }

    private static string Path(Transform transform) {
        return (transform.parent == null ? "" : Path(transform.parent) + "/") + transform.gameObject.name;
    }

    public static void Frames(float seconds) {
        // Time is summed in steps of Engine.deltaTime until the given seconds have passed. The
        // loop stops early once the game quits.
        for (float time = 0; time < seconds && !Engine.quit; time += Engine.deltaTime) Engine.Frame();
    }

    // each row, the dice, and the dialogs that are open; * marks a highlighted bet or a lit frame
    public static string Screen() {
        string screen = "";
        // Each child of the list is taken to be a copy of PlayerItem. Find gives null for a
        // missing child, and the read that follows then throws.
        for (int i = 0; i < list.transform.childCount; i++) {
            Transform row = list.transform.GetChild(i);
            Text betText = row.Find("betBtn/Text").GetComponent<Text>();
            screen += row.Find("betName/Text").GetComponent<Text>().text + " | win " + row.Find("win_score").GetComponent<Text>().text
                + " | \"" + (betText.enabled ? betText.text : "") + "\" |";
            Transform betLayer = row.Find("BetLayer");
            for (int j = 0; j < betLayer.childCount; j++) {
                Transform bet = betLayer.GetChild(j);
                screen += " " + bet.Find("money").GetComponent<Text>().text + " [" + bet.Find("Image").GetComponent<Image>().sprite.name + "]"
                    + (bet.GetComponent<Image>() == null ? "" : "*");
            }
            screen += "\n";
        }
        if (dices.transform.childCount > 0) {
            screen += "dice:";
            for (int i = 0; i < dices.transform.childCount; i++) screen += " " + dices.transform.GetChild(i).GetComponent<DisplayCurrentDiceValue>().value;
            screen += "\n";
        }
        if (pokerChips.dialog.activeInHierarchy) {
            screen += "chips:";
            foreach (string animal in animals) {
                // The fields are read by name, the animal plus "Text" or "Panel". A missing field
                // gives null from GetField, and the read then throws here.
                Text amount = (Text)typeof(PokerChips).GetField(animal + "Text").GetValue(pokerChips);
                GameObject frame = (GameObject)typeof(PokerChips).GetField(animal + "Panel").GetValue(pokerChips);
                screen += " " + animal + " " + amount.text + (frame.GetComponent<Image>().enabled ? "*" : "");
            }
            screen += "\n";
        }
        if (exitAppDialog.dialog.activeInHierarchy) screen += "exit dialog: okButton cancelButton\n";
        return screen + "\n";
    }
}
