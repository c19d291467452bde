using UnityEngine;

// sits with a collider on each face of the dice
public class DiceValue : MonoBehaviour {
    public string diceValue;
}
