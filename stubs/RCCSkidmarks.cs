// Stand-in for the car-physics asset's skid marks (a renderer is not rebuilt): nothing is drawn,
// a wheel only keeps whether it leaves oil marks.
using UnityEngine;

public class RCCSkidmarks : MonoBehaviour { }

public class RCCWheelSkidmarks : MonoBehaviour {
	public bool oilMarks;
}
