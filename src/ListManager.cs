/*
 * Keeps the player list UI in step with ScoreManager. Each frame it compares
 * ScoreManager.changeCounter with the last value seen. On a change it destroys every child row and
 * rebuilds one PlayerItemPrefab row per player, showing the name and win money, plus one
 * betItemPrefab per bet with its amount, sprite and optional yellow highlight. Rows without bets
 * get a short flash of their BetLayer image, and the add-player button is hidden once rows fill
 * the height. After a rebuild it calls clearTemDices.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;

public class ListManager : MonoBehaviour {
    private ScoreManager scoreManager;
    public GameObject PlayerItemPrefab;
    public GameObject betItemPrefab;

    public Sprite bau;
    public Sprite cua;
    public Sprite tom;
    public Sprite ca;
    public Sprite nai;
    public Sprite ga;

    public Button addPlayerBtn;

    /// <summary>
    /// Starts at 0, so nothing is built until changeCounter differs from 0.
    /// </summary>
    private int lastChange;
    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
        // Looked up every frame; the method returns early until a ScoreManager exists.
        scoreManager = FindObjectOfType<ScoreManager>();
        if(scoreManager == null)
        {
            return;
        }
        if (lastChange != scoreManager.changeCounter)
        {
            lastChange = scoreManager.changeCounter;
            // Destroy only takes effect at the end of the frame, so each child is detached first;
            // that drops childCount at once and lets the loop end.
            while (transform.childCount > 0) {
                Transform child = transform.GetChild(0);
                child.SetParent(null);
                Destroy(child.gameObject);
            }
            float width = this.gameObject.GetComponent<RectTransform>().rect.width;
            float height = this.gameObject.GetComponent<RectTransform>().rect.height;
            float default_player_height = 8f;
            String[] playerNames = scoreManager.getPlayerNames();
            float sum = 1;
            // The number of rows that fit, minus one: a height of 80 gives 80 / 8 - 1 = 9.
            float maxCount = (height/default_player_height)-1;
            foreach (String playerName in playerNames)
            {
                Debug.Log("Sum "+sum+ " maxCount "+maxCount);
                // sum is the 1-based index of the row being built, so with maxCount 9 the button
                // is hidden from the ninth row on. The last row decides its final state, and an
                // empty player list leaves it as it was.
                if(sum >= maxCount){
                    addPlayerBtn.gameObject.SetActive(false);
                }else{
                    addPlayerBtn.gameObject.SetActive(true);
                }
                GameObject playerItem = Instantiate(PlayerItemPrefab);
                playerItem.name = playerName;
                playerItem.transform.SetParent(this.gameObject.transform);
                RectTransform rtpi = playerItem.transform as RectTransform;
                rtpi.sizeDelta = new Vector2(width, default_player_height);
                // SetParent keeps world scale, so local scale is reset to match the parent.
                playerItem.transform.localScale = new Vector3(1, 1, 1);
                //load player name
                playerItem.transform.Find("betName").GetComponent<Button>().GetComponentInChildren<Text>().text = playerName;
                //load win money
                playerItem.transform.Find("win_score").GetComponent<Text>().text = scoreManager.getWinMoney(playerName).ToString();
                playerItem.transform.Find("betBtn").GetComponent<Button>().GetComponentInChildren<Text>().enabled = true;
                // Only the first row, and only until the click2bet preference is set, gets the
                // guide text on its bet button; every other row gets empty text.
                if(sum == 1 && PlayerPrefs.GetInt("click2bet", 0) == 0){
                    Debug.Log(LanguageManager.getInstance().guideClickToBet());
                    PlayerPrefs.SetInt("click2bet", 1);
                    playerItem.transform.Find("betBtn").GetComponent<Button>().GetComponentInChildren<Text>().text = LanguageManager.getInstance().guideClickToBet();
                }else{
                    playerItem.transform.Find("betBtn").GetComponent<Button>().GetComponentInChildren<Text>().text = String.Empty;
                }
                sum = sum +1;

                String[] bet = scoreManager.getBetNames(playerName);
                int count = bet.Length;
                // More than three bets doubles the row height, so 8 becomes 16.
                if(count > 3){
                    float defaultWidthPlayerItem = playerItem.transform.GetComponent<RectTransform>().sizeDelta.x;
                    float defaultHeightPlayerItem = playerItem.transform.GetComponent<RectTransform>().sizeDelta.y;
                    playerItem.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(defaultWidthPlayerItem, defaultHeightPlayerItem*2);
                }
                if(count == 0){
                    GameObject betLayout = playerItem.transform.Find("BetLayer").gameObject;
                    HighLightNonBet(betLayout);
                }
                if(bet != null)
                {
                    foreach (String b in bet)
                    {
                        // Any bet hides the bet button's text.
                        playerItem.transform.Find("betBtn").GetComponent<Button>().GetComponentInChildren<Text>().enabled = false;
                        Transform parentBet = playerItem.transform.Find("BetLayer");
                        GameObject bi = Instantiate(betItemPrefab);
                        bi.name = b;
                        bi.transform.SetParent(parentBet.transform);
                        bi.transform.localScale = new Vector3(1, 1, 1);
                        RectTransform rt = bi.transform as RectTransform;
                        // Bet items are 22 wide and keep the prefab's height.
                        rt.sizeDelta = new Vector2(22, bi.transform.GetComponent<RectTransform>().rect.height);
                        bi.transform.Find("money").GetComponent<Text>().text = scoreManager.getBetMoney(playerName,b).ToString();
                        if (scoreManager.highLightList(b)){
                            Image ig = bi.AddComponent<Image>();
                            ig.color = Color.yellow;
                        }
                        // The bet name picks the sprite; any other name keeps the prefab's sprite.
                        if (b.Equals("bau"))
                        {
                            bi.transform.Find("Image").GetComponent<Image>().sprite = bau;
                        }
                        else if (b.Equals("cua"))
                        {
                            bi.transform.Find("Image").GetComponent<Image>().sprite = cua;
                        }
                        else if (b.Equals("tom"))
                        {
                            bi.transform.Find("Image").GetComponent<Image>().sprite = tom;
                        }
                        else if (b.Equals("ca"))
                        {
                            bi.transform.Find("Image").GetComponent<Image>().sprite = ca;
                        }
                        else if (b.Equals("nai"))
                        {
                            bi.transform.Find("Image").GetComponent<Image>().sprite = nai;
                        }
                        else if (b.Equals("ga"))
                        {
                            bi.transform.Find("Image").GetComponent<Image>().sprite = ga;
                        }
                    }
                }
            }
            // Called only after a rebuild, not on frames without a change.
            scoreManager.clearTemDices();
        }
    }

    private void HighLightNonBet(GameObject betLayout)
    {
        Debug.Log("StartCoroutine");
        StartCoroutine(HighLight(betLayout));        
    }
    /// <summary>
    /// Waits 1 s, shows the BetLayer image, then hides it 0.5 s later. The null checks cover a row
    /// destroyed by a rebuild during the wait, since Unity compares destroyed objects equal to
    /// null.
    /// </summary>
    private IEnumerator HighLight(GameObject betLayout)
    {
        yield return new WaitForSeconds(1f);
        if(betLayout != null){
            betLayout.GetComponent<Image>().enabled = true;
        }
        yield return new WaitForSeconds(.5f);
        if(betLayout != null){
            betLayout.GetComponent<Image>().enabled = false;
        }
    }
}
