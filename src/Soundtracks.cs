using UnityEngine;

// Marks a music source: MenuHandlerGameplay.OptionsMenu keeps these playing while paused.
public class Soundtracks : MonoBehaviour {
}
