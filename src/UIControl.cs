/*
 * Connects on-screen controls and the steering wheel to the car: public methods take a pressed
 * state and set throttle, brake and reverse inputs on the car's CarControl, or cycle between three
 * follow-camera scripts. Update looks up the car, the wheel and the camera again on every frame,
 * so objects that appear later are picked up. It also re-applies the camera number stored in
 * PlayerPrefs under "Camera", which is why the camera methods save their choice. Update writes
 * gear and steering inputs each frame, replacing the gear values the button methods set.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIControl : MonoBehaviour
{
				protected CarControl m_CarControl;
				Direksiyon Direksiyon;
				CamSmoothFollow m_Camera_1;
				CamSmoothFollow_2 m_Camera_2;
				CamSmoothFollow_3 m_Camera_3;
				bool isGear;
				bool isReverse;
				void Update()
				{
								if (GameObject.FindGameObjectWithTag("Car"))
												m_CarControl = GameObject.FindGameObjectWithTag("Car").GetComponent<CarControl>();
								Direksiyon = GameObject.Find("Direksiyon").GetComponent<Direksiyon >();
								if (GameObject.Find("Main Camera"))
								{
												m_Camera_1 = GameObject.Find("Main Camera").GetComponent<CamSmoothFollow >();
												m_Camera_2 = GameObject.Find("Main Camera").GetComponent<CamSmoothFollow_2>();
												m_Camera_3 = GameObject.Find("Main Camera").GetComponent<CamSmoothFollow_3>();
												// A missing key counts as camera 1, and each branch
												// leaves exactly one script enabled; a stored value
												// other than 1 to 3 leaves the scripts as they are.
												if(PlayerPrefs .GetInt ("Camera",1)==1){
															m_Camera_1.enabled = true;
															m_Camera_2.enabled = false;
															m_Camera_3.enabled = false;
												}
												else if(PlayerPrefs .GetInt ("Camera")==2){
															m_Camera_1.enabled = false;
															m_Camera_2.enabled = true;
															m_Camera_3.enabled = false;
												}
												else if(PlayerPrefs .GetInt ("Camera")==3){
															m_Camera_1.enabled = false;
															m_Camera_2.enabled = false;
															m_Camera_3.enabled = true;
												}
								}
								// Without a car, gear and steering are skipped, though the camera
								// setup above has already run.
								if (!m_CarControl)
												return;
								// The gear toggle sets gearInput every frame: toggled on, or reverse
								// held, gives -1, else 1.
								if (isGear || isReverse)
												m_CarControl.gearInput = -1;
								else
												m_CarControl.gearInput = 1;
								// The wheel angle is negated and divided by 200: an angle of 100
								// gives -0.5, and the ±500 limit allows up to ±2.5.
								if (GameObject.FindGameObjectWithTag("Car"))
												m_CarControl.steerInput = -1 * Direksiyon.EgimiAl() / 200;
				}
				public void Car_Gas(bool getValue)
				{

								if (!m_CarControl)
												return;
								if (getValue)
								{
												// Gas selects forward for this call, but the next
												// Update sets gearInput again from the gear toggle
												// and reverse state.
												m_CarControl.gearInput = 1;
												m_CarControl.motorInput = 1;
								}
								else
												m_CarControl.motorInput = 0;

				}
				public void Car_Brake(bool getValue)
				{

								if (!m_CarControl)
												return;
								if (getValue)
												m_CarControl.brakeInput = 1;
								else
												m_CarControl.brakeInput = 0;
				}
				public void Car_Reverse(bool getValue)
				{

								// Stored before the car check so Update keeps gear at -1 while
								// reverse is held, even if the car is found later.
								isReverse = getValue;
								if (!m_CarControl)
												return;
								if (getValue)
								{
												m_CarControl.gearInput = -1;
												m_CarControl.motorInput = 1;
								}
								else
												m_CarControl.motorInput = 0;
				}
				public void Car_Gear()
				{
								isGear = !isGear;
				}
				public void Camera_Reset()
				{

								// Relies on Update having already found the camera scripts, as
								// Camera_Change does.
								m_Camera_1.enabled = true;
								m_Camera_2.enabled = false;
								m_Camera_3.enabled = false;
								PlayerPrefs.SetInt("Camera", 1);
				}
				public void Camera_Change()
				{

								// Cycles camera 1 to 2 to 3 and back to 1, saving the new number
								// so Update's per-frame re-application keeps it.
								if (m_Camera_1.enabled)
								{
												m_Camera_1.enabled = false;
												m_Camera_2.enabled = true;
												m_Camera_3.enabled = false;
												PlayerPrefs.SetInt("Camera", 2);
								}
								else if (m_Camera_2.enabled)
								{
												m_Camera_1.enabled = false;
												m_Camera_2.enabled = false;
												m_Camera_3.enabled = true;
												PlayerPrefs.SetInt("Camera", 3);
								}
								else if (m_Camera_3.enabled)
								{
												m_Camera_1.enabled = true;
												m_Camera_2.enabled = false;
												m_Camera_3.enabled = false;
												PlayerPrefs.SetInt("Camera", 1);
								}
				}
}
