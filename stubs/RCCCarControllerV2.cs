// Stand-in for RCCCarControllerV2, the car's physics controller. No physics runs here: the host sets speed.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	/// <summary>km/h.</summary>
	public float speed;
}
