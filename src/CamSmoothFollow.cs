using UnityEngine;

// The first camera mode: follows the target at the distance and height that cameraControl sets.
[System.Serializable]
public class CamSmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance;
	public float height;

	public void LateUpdate()
	{
		if (!target)
			return;
		// Each frame closes about deltaTime of the gap to the point behind and above the target.
		Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wanted, Time.deltaTime);
		transform.LookAt(target);
	}
}
