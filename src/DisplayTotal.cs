/*
 * Shows a coin total in the Text component on this GameObject, updating it only when Display is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayTotal : MonoBehaviour {
    private Text label;
    public void Start () {
    }
    public void Display(int totalCoins) {
        // The label is looked up on the first call, so Display works even before Start runs.
        if (!label) {
            label = GetComponent<Text>();
        }
        if (label.text != totalCoins.ToString()) {
            label.text = totalCoins.ToString();
        }
    }
}
