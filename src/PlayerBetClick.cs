/*
 * Bet button on a player row: a click clears ScoreManager's temporary dice, activates this object
 * and opens PokerChips for the player named by the parent row, which ListManager names after the
 * player.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerBetClick : MonoBehaviour {
    private Button betClick;
    private ScoreManager scoreManager;

    // Use this for initialization
    void Start () {
        betClick = GetComponent<Button>();
        betClick.onClick.AddListener(onBetClick);

    }

    private void onBetClick(){

        scoreManager = FindObjectOfType<ScoreManager>();
        scoreManager.clearTemDices();

        GetComponent<Image>().gameObject.SetActive(true);

        string playerName = transform.parent.gameObject.name;
        PokerChips pokerChips = PokerChips.Instance();
        pokerChips.Init(playerName);
	} 
}
