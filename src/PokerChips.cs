/*
 * Bet-entry dialog for one player at a time. Init opens it and resets six Text counters to "0",
 * and those texts hold the amounts. Choosing an item highlights its panel, makes its Text the
 * target and loads its amount into total; each chip button adds its value to total and writes it
 * back to that Text. Done hides the last hint, records the player's bets in ScoreManager from the
 * six texts and closes, while Cancel only closes. Start wires every button and needs three
 * AudioSources, and five hints show only on the first check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PokerChips : MonoBehaviour
{
    public Button _500;
    public Button _200;
    public Button _100;
    public Button _50;
    public Button _20;
    public Button _10;
    public Button _5;
    public Button _2;
    public Button _1;
    public Button Cancel;
    public Button Done;
    /// <summary>
    /// Running amount of the selected item; it is reloaded from that item's Text on every
    /// selection, so each item keeps its own amount.
    /// </summary>
    private int total = 0;
    private ScoreManager scoreManager;

    public Button bau;
    public Button cua;
    public Button tom;
    public Button ca;
    public Button nai;
    public Button ga;

    public Text bauText;
    public Text cuaText;
    public Text tomText;
    public Text caText;
    public Text naiText;
    public Text gaText;

    /// <summary>
    /// Target Text for the chip buttons; it is null until an item is chosen, and chip presses while
    /// it is null only flash the panels.
    /// </summary>
    private Text selectText;

    public GameObject bauPanel;
    public GameObject cuaPanel;
    public GameObject tomPanel;
    public GameObject caPanel;
    public GameObject gaPanel;
    public GameObject naiPanel;

    public GameObject dialog;

    /// <summary>
    /// Set by Init; submitBet records bets under this name.
    /// </summary>
    private string playerName;
    private static PokerChips pokerChips;

    private AudioSource pokerChipSound;
    private AudioSource betSound;
    private AudioSource btnClickSound;

    public Text hint1;
    public Text hint2;
    public Text hint3;
    public Text hint4;
    public Text hint5;

    /// <summary>
    /// Destroyed or missing instances are searched for again, and if none exists an error is logged
    /// and null is returned.
    /// </summary>
    public static PokerChips Instance()
    { // we search our object only if it's not here yet
        if (!pokerChips) {
            pokerChips = FindObjectOfType(typeof(PokerChips)) as PokerChips;
            if (!pokerChips)
                Debug.LogError("There needs to be one active PokerChips script on a GameObject in your scene.");
        }
        return pokerChips;
    }

    // This function opens the dialog for the player and resets the bets shown
    public void Init(string playerName)
    {
        // Opens the dialog's parent, the same object close deactivates.
        dialog.transform.parent.gameObject.SetActive(true);
        this.playerName = playerName;

        bauText.text = "0";
        cuaText.text = "0";
        tomText.text = "0";
        caText.text = "0";
        gaText.text = "0";
        naiText.text = "0";
        // Clearing total and selectText means the next chip press alerts until an item is picked.
        total = 0;
        InActiveAllImageFrame();
        selectText = null;
    }

    void Start()
    {
        // Cached once; submitBet uses it, so a ScoreManager must exist when Start runs.
        scoreManager = FindObjectOfType<ScoreManager>();

        // AudioSource order matters: index 0 is the chip sound, 1 the bet sound and 2 the button
        // click; fewer than three components throws here.
        pokerChipSound = GetComponents<AudioSource>()[0];
        betSound = GetComponents<AudioSource>()[1];
        btnClickSound = GetComponents<AudioSource>()[2];

        //Lets clear all the buttons in the dialog
        _500.onClick.RemoveAllListeners();
        _200.onClick.RemoveAllListeners();
        _100.onClick.RemoveAllListeners();
        _50.onClick.RemoveAllListeners();
        _20.onClick.RemoveAllListeners();
        _10.onClick.RemoveAllListeners();
        _5.onClick.RemoveAllListeners();
        _2.onClick.RemoveAllListeners();
        _1.onClick.RemoveAllListeners();

        bau.onClick.RemoveAllListeners();
        cua.onClick.RemoveAllListeners();
        tom.onClick.RemoveAllListeners();
        ca.onClick.RemoveAllListeners();
        ga.onClick.RemoveAllListeners();
        nai.onClick.RemoveAllListeners();

        Cancel.onClick.RemoveAllListeners();
        Done.onClick.RemoveAllListeners();

        _500.onClick.AddListener(Add500);
        // Each chip button adds a fixed value: 500, 200, 100, 50, 20, 10, 5, 2 or 1.
        _200.onClick.AddListener(Add200);
        _100.onClick.AddListener(Add100);
        _50.onClick.AddListener(Add50);
        _20.onClick.AddListener(Add20);
        _10.onClick.AddListener(Add10);
        _5.onClick.AddListener(Add5);
        _2.onClick.AddListener(Add2);
        _1.onClick.AddListener(Add1);

        bau.onClick.AddListener(selectBau);
        cua.onClick.AddListener(selectCua);
        tom.onClick.AddListener(selectTom);
        ca.onClick.AddListener(selectCa);
        ga.onClick.AddListener(selectGa);
        nai.onClick.AddListener(selectNai);

        // Cancel only closes; Done submits, then closes.
        Cancel.onClick.AddListener(CancelAction);
        Done.onClick.AddListener(DoneAction);

        // Starts with no panel highlighted.
        InActiveAllImageFrame();
    }

    private void OnEnable()
    {
        checkHint();
    }

    private void checkHint()
    {
        Debug.Log("hint " + PlayerPrefs.GetInt("bet_hint", 1));
        // bet_hint defaults to 1: the first check shows all five hints and stores 2, so every
        // later check hides them.
        if (PlayerPrefs.GetInt("bet_hint", 1) == 1)
        {
            Debug.Log("init hint");
            hint1.gameObject.SetActive(true);
            hint2.gameObject.SetActive(true);
            hint3.gameObject.SetActive(true);
            hint4.gameObject.SetActive(true);
            hint5.gameObject.SetActive(true);
            PlayerPrefs.SetInt("bet_hint", 2);
        }
        else
        {
            Debug.Log("no init hint");
            hint1.gameObject.SetActive(false);
            hint2.gameObject.SetActive(false);
            hint3.gameObject.SetActive(false);
            hint4.gameObject.SetActive(false);
            hint5.gameObject.SetActive(false);
        }
    }
    private void playBtnClick()
    {
        btnClickSound.Play();
    }
    /// <summary>
    /// Turns off every item highlight; each select method calls it before lighting its own panel.
    /// </summary>
    private void InActiveAllImageFrame()
    {
        bauPanel.GetComponent<Image>().enabled = false;
        cuaPanel.GetComponent<Image>().enabled = false;
        tomPanel.GetComponent<Image>().enabled = false;
        caPanel.GetComponent<Image>().enabled = false;
        gaPanel.GetComponent<Image>().enabled = false;
        naiPanel.GetComponent<Image>().enabled = false;

    }
    /// <summary>
    /// Used only by the alert flash to light every panel at once.
    /// </summary>
    private void ActiveAllImageFrame()
    {
        bauPanel.GetComponent<Image>().enabled = true;
        cuaPanel.GetComponent<Image>().enabled = true;
        tomPanel.GetComponent<Image>().enabled = true;
        caPanel.GetComponent<Image>().enabled = true;
        gaPanel.GetComponent<Image>().enabled = true;
        naiPanel.GetComponent<Image>().enabled = true;

    }
    /// <summary>
    /// Reads all six texts, calls clearBet for the player before any setBet, and passes only
    /// positive amounts. For example, bau at "520" with the rest at "0" sends a single bau bet of
    /// 520, and all zeros send none.
    /// </summary>
    private void submitBet()
    {
        // Init and the chip buttons write these texts from int values, which int.Parse reads back.
        int i = int.Parse(bauText.text);
        scoreManager.clearBet(playerName);
        if (i > 0)
        {
            // These bet names are the ones ListManager maps to sprites.
            scoreManager.setBet(playerName, "bau", i);
        }

        i = int.Parse(cuaText.text);
        if (i > 0)
        {
            scoreManager.setBet(playerName, "cua", i);
        }

        i = int.Parse(tomText.text);
        if (i > 0)
        {
            scoreManager.setBet(playerName, "tom", i);
        }

        i = int.Parse(caText.text);
        if (i > 0)
        {
            scoreManager.setBet(playerName, "ca", i);
        }

        i = int.Parse(gaText.text);
        if (i > 0)
        {
            scoreManager.setBet(playerName, "ga", i);
        }

        i = int.Parse(naiText.text);
        if (i > 0)
        {
            scoreManager.setBet(playerName, "nai", i);
        }
    }
    private void playBetSound()
    {
        betSound.Play();
    }

    private void selectBau()
    {
        InActiveAllImageFrame();
        bauPanel.GetComponent<Image>().enabled = true;
        selectText = bauText;

        // The bet sound plays on selection; the chip sound plays on adds.
        playBetSound();

        // Switching from bau at 520 to cua at 0 sets total to 0, while bauText keeps 520.
        this.total = int.Parse(this.selectText.text);
    }
    private void selectCua()
    {
        InActiveAllImageFrame();
        cuaPanel.GetComponent<Image>().enabled = true;
        selectText = cuaText;

        playBetSound();

        this.total = int.Parse(this.selectText.text);
        // Choosing cua hides hint3; nai hides hint1, the 500 chip hint2, the 1 chip hint4 and Done
        // hint5.
        hint3.gameObject.SetActive(false);
    }

    private void selectGa()
    {
        InActiveAllImageFrame();
        gaPanel.GetComponent<Image>().enabled = true;
        selectText = gaText;

        playBetSound();

        this.total = int.Parse(this.selectText.text);

    }
    private void selectNai()
    {
        InActiveAllImageFrame();
        naiPanel.GetComponent<Image>().enabled = true;
        selectText = naiText;

        playBetSound();

        this.total = int.Parse(this.selectText.text);
        hint1.gameObject.SetActive(false);
    }

    private void selectTom()
    {
        InActiveAllImageFrame();
        tomPanel.GetComponent<Image>().enabled = true;
        selectText = tomText;

        playBetSound();

        this.total = int.Parse(this.selectText.text);
    }
    private void selectCa()
    {
        InActiveAllImageFrame();
        caPanel.GetComponent<Image>().enabled = true;
        selectText = caText;

        playBetSound();

        this.total = int.Parse(this.selectText.text);
    }

    /// <summary>
    /// Plays the click, then hides the dialog's parent; nothing is submitted here.
    /// </summary>
    private void close()
    {
        playBtnClick();
        dialog.transform.parent.gameObject.SetActive(false);
    }

    private void CancelAction()
    {
        close();
    }

    private void DoneAction()
    {
        hint5.gameObject.SetActive(false);
        // Bets are submitted before the dialog closes.
        submitBet();
        close();
    }

    private void playSoundPokerChip()
    {
        pokerChipSound.Play();
    }
    private void Add500()
    {
        // No item chosen: flash all panels and add nothing.
        if (selectText == null)
        {
            AlertCheckBet();
            return;
        }
        playSoundPokerChip();
        // For example, a total of 20 becomes 520 and the selected Text shows "520".
        this.total = this.total + 500;
        this.selectText.text = this.total.ToString();
        hint2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Every chip method follows this pattern; only the added amount differs, and for 500 and 1,
    /// the hint they hide.
    /// </summary>
    private void Add200()
    {
        if (selectText == null)
        {
            AlertCheckBet();
            return;
        }
        playSoundPokerChip();
        this.total = this.total + 200;
        this.selectText.text = this.total.ToString();
    }
    private void Add100()
    {
        if (selectText == null)
        {
            AlertCheckBet();
            return;
        }
        playSoundPokerChip();
        this.total = this.total + 100;
        this.selectText.text = this.total.ToString();
    }
    private void Add50()
    {
        if (selectText == null)
        {
            AlertCheckBet();
            return;
        }
        playSoundPokerChip();
        this.total = this.total + 50;
        this.selectText.text = this.total.ToString();
    }
    private void Add20()
    {
        if (selectText == null)
        {
            AlertCheckBet();
            return;
        }
        playSoundPokerChip();
        this.total = this.total + 20;
        this.selectText.text = this.total.ToString();
    }
    private void Add10()
    {
        if (selectText == null)
        {
            AlertCheckBet();
            return;
        }
        playSoundPokerChip();
        this.total = this.total + 10;
        this.selectText.text = this.total.ToString();
    }
    private void Add5()
    {
        if (selectText == null)
        {
            AlertCheckBet();
            return;
        }
        playSoundPokerChip();
        this.total = this.total + 5;
        this.selectText.text = this.total.ToString();
    }
    private void Add2()
    {
        if (selectText == null)
        {
            AlertCheckBet();
            return;
        }
        playSoundPokerChip();
        this.total = this.total + 2;
        this.selectText.text = this.total.ToString();
    }
    private void Add1()
    {
        if (selectText == null)
        {
            AlertCheckBet();
            return;
        }
        playSoundPokerChip();
        this.total = this.total + 1;
        this.selectText.text = this.total.ToString();
        hint4.gameObject.SetActive(false);
    }

    private void Update()
    {

    }

    /// <summary>
    /// Runs the flash as a coroutine so it plays out over time without blocking the click handler.
    /// </summary>
    private void AlertCheckBet()
    {
        StartCoroutine(AlertCheck());
    }
    /// <summary>
    /// All six panel frames light for 0.5 s, then all are turned off.
    /// </summary>
    private IEnumerator AlertCheck()
    {
        ActiveAllImageFrame();
        yield return new WaitForSeconds(.5f);
        InActiveAllImageFrame();
    }

}
