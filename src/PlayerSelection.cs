using UnityEngine;

public class PlayerSelection : MonoBehaviour
{
    public GameObject[] characterOptions;
    public int chosenCharacter;
}
