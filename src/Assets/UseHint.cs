/*
 * Makes the most recently awakened UseHint reachable through the static instance field.
 */
using UnityEngine;

public class UseHint : MonoBehaviour
{
    public static UseHint instance;

    public bool placeLetterHintUsed;

    public int moneyToAdd;

    private void Awake()
    {
        instance = this;
    }
}
