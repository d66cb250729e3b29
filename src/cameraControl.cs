/*
 * Points the main camera's smooth-follow script at one of two tagged transforms and eases its
 * distance and height toward per-mode values, cycling through three modes on each button click.
 */
using UnityEngine;

[System.Serializable]
public class cameraControl : MonoBehaviour
{
	public Transform com;
	public Transform backCam;
	public float[] camDistance = new float[] {10f, 2f, 10f};
	public float[] camHeight = new float[] {5f, 15f, 5f};
	public CamSmoothFollow _camera;
	public int camID;
	
	public virtual void Start ()
	{
		_camera = (CamSmoothFollow) GameObject.Find("Main Camera").GetComponent(typeof(CamSmoothFollow));
		// Starting at -1 lets the click below wrap it to mode 0.
		camID = - 1;
		cameraButtonClick();
	}
	
	public virtual void Update ()
	{
		if(!_camera)
			_camera = (CamSmoothFollow) GameObject.Find("Main Camera").GetComponent(typeof(CamSmoothFollow));
		if(!com)
			com = GameObject.FindGameObjectWithTag("Com").transform;
		if(!backCam)
			backCam = GameObject.FindGameObjectWithTag("backCam").transform;
		if(camID == 2)
		{
			_camera.target = backCam;
			_camera.distance = Mathf.Lerp(_camera.distance, camDistance[2], Time.deltaTime);
			_camera.height = Mathf.Lerp(_camera.height, camHeight[2], Time.deltaTime);
		}
		else
		{
			_camera.target = com;
			// Modes 0 and 1 both follow com and differ only by array entries, so each array needs
			// three values.
			_camera.distance = Mathf.Lerp(_camera.distance, camDistance[camID], Time.deltaTime);
			_camera.height = Mathf.Lerp(_camera.height, camHeight[camID], Time.deltaTime);
		}
	}
	
	public virtual void rotateCamera ()
	{
		com.Rotate(new Vector3(0f, 1f, 0f));
		backCam.Rotate(new Vector3(0f, 1f, 0f));
	}
	
	public virtual void cameraButtonClick ()
	{
		camID++;
		// Cycles the mode 0, 1, 2, 0.
		if(camID >= 3)
			camID = 0;
	}
	
	public virtual void Main ()
	{
	}
}
