/*
 * Rolls three physics dice and reports their faces to ScoreManager. XocBau plays the roll sound,
 * clears win money, destroys any previous dice and spawns three new ones from dicePrefab as
 * children of this object, each with a random position, rotation and push. Update then polls every
 * frame. Once all three rigidbodies sleep, it passes each die's value to ScoreManager.afterRoll,
 * and rollComplete keeps that to once per roll until XocBau clears it again. Start must have run
 * before XocBau, because XocBau uses the AudioSource that Start caches.
 */
using UnityEngine;
using System;

public class Dices : MonoBehaviour {
	public GameObject dicePrefab;
	private GameObject dice1;
	private GameObject dice2;
	private GameObject dice3;
    public float forceAmount = 200f;
    /// <summary>
    /// ForceMode applied to every die's random push in XocBau.
    /// </summary>
    public ForceMode force;

	public bool rollComplete;

	private ScoreManager scoreManager;

	private AudioSource diceSound;

	// Use this for initialization
	void Start () {		
		diceSound = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () {
		// Nothing happens until XocBau has created all three dice.
		if(dice1 != null && dice2 != null && dice3 != null) {
			if(dice1.GetComponent<Rigidbody>().IsSleeping()
                && dice2.GetComponent<Rigidbody>().IsSleeping()
                && dice3.GetComponent<Rigidbody>().IsSleeping()
                && !rollComplete)
            {
				scoreManager = FindObjectOfType<ScoreManager>();
				// Set before reporting so later frames, where the dice stay asleep, skip this
				// block.
				rollComplete = true;
				scoreManager.afterRoll(dice1.GetComponent<DisplayCurrentDiceValue>().value);
				scoreManager.afterRoll(dice2.GetComponent<DisplayCurrentDiceValue>().value);
				scoreManager.afterRoll(dice3.GetComponent<DisplayCurrentDiceValue>().value);
			}
		}
	}

	public void XocBau(){
		diceSound.Play();
		rollComplete = false;
		ScoreManager scoreManager = FindObjectOfType<ScoreManager>();
		scoreManager.clearWinMoney();

		Destroy (dice1);  
		Destroy (dice2);  
		Destroy (dice3); 

		// Spawn points are world positions: x from -2 to 2, height from 8 to 16 and z from -7 to
		// -4.
		dice1 = Instantiate(dicePrefab, 
			new Vector3(UnityEngine.Random.Range(-2f, 2f), 
                        UnityEngine.Random.Range(8f, 16f), 
                        UnityEngine.Random.Range(-7f, -4f)),
		                    Quaternion.identity);
		dice2 = Instantiate (dicePrefab, 
			new Vector3(UnityEngine.Random.Range(-2f, 2f), 
                        UnityEngine.Random.Range(8f, 16f), 
                        UnityEngine.Random.Range(-7f, -4f)), 
		                    Quaternion.identity);
		dice3 = Instantiate(dicePrefab, 
			new Vector3(UnityEngine.Random.Range(-2f, 2f), 
                        UnityEngine.Random.Range(8f, 16f), 
                        UnityEngine.Random.Range(-7f, -4f)),
		                    Quaternion.identity);

		dice1.name = "dice1";
		dice2.name = "dice2";
		dice3.name = "dice3";

		// Parenting after Instantiate keeps the world position just chosen.
		dice1.transform.parent = transform;
		dice2.transform.parent = transform;
		dice3.transform.parent = transform;

		dice1.transform.eulerAngles = new Vector3(UnityEngine.Random.Range(-90f, 90f), UnityEngine.Random.Range(-90f, 90f), UnityEngine.Random.Range(-90f, 90f));
		dice2.transform.eulerAngles = new Vector3(UnityEngine.Random.Range(-90f, 90f), UnityEngine.Random.Range(-90f, 90f), UnityEngine.Random.Range(-90f, 90f));
        dice3.transform.eulerAngles = new Vector3(UnityEngine.Random.Range(-90f, 90f), UnityEngine.Random.Range(-90f, 90f), UnityEngine.Random.Range(-90f, 90f));

		// A random direction scaled to a magnitude between 100 and 200.
		dice1.GetComponent<Rigidbody> ().AddForce (UnityEngine.Random.onUnitSphere * UnityEngine.Random.Range(100f, 200f), force);
		dice2.GetComponent<Rigidbody> ().AddForce (UnityEngine.Random.onUnitSphere * UnityEngine.Random.Range(100f, 200f), force);
        dice3.GetComponent<Rigidbody> ().AddForce (UnityEngine.Random.onUnitSphere * UnityEngine.Random.Range(100f, 200f), force);
    }
}
