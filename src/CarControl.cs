using UnityEngine;

// The car's inputs, which UIControl sets; driving the car on them is the engine's physics.
[System.Serializable]
public class CarControl : MonoBehaviour
{
	public float motorInput;
	public float brakeInput;
	public float steerInput;
	public float gearInput;
}
