/*
 * Holds a card's number and one of four colour patterns.
 */
using UnityEngine;

public class TrumpCard : MonoBehaviour {
    public enum Pattern
    {
        RED = 0,
        YELLOW,
        GREEN,
        BLUE
    }

    public int number;
    public Pattern pattern;
}
