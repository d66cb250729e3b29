/*
 * Draws a semi-transparent steering wheel near the bottom-left of the screen and turns one touch
 * into a signed wheel angle that other code reads through EgimiAl. Start fixes the wheel's
 * rectangle and centre once. Update takes a finger that begins inside the rectangle, follows it by
 * finger id and adds the change in its angle around the centre. Once the finger lifts, Update
 * eases the angle back to zero. OnGUI draws the texture rotated by that angle; moving the finger
 * clockwise makes the angle more negative.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Direksiyon : MonoBehaviour
{
				public float maksimumDonusAcisi = 500;
				public float direksiyonEbat = 256;

				public Vector2 deltaPivot = Vector2.zero;

				public float direksiyonDuzelmeHizi = 200;

				public Texture2D direksiyonTexture;
				public Color color = Color.white;

				private float direksiyonEgim;
				private bool direksiyonTutuluyor;

				private Rect direksiyonKonum;
				private Vector2 direksiyonMerkez;
				private float direksiyonEskiEgim;
				private int parmakId = -1;


				public void Start()
				{
								direksiyonTutuluyor = false;
								// Overrides any inspector value so the wheel is half the screen
								// height; a screen 1080 pixels high gives 540.
								direksiyonEbat = Screen.height * 5 / 10;
								// The rectangle is in GUI coordinates, with y measured from the
								// top; for height 1080 its top sits at 1080 - (38.57 + 540 + 3) ≈
								// 498.4.
								direksiyonKonum = new Rect(20, Screen.height - (Screen.height * 0.5f / 14 + direksiyonEbat + 3), direksiyonEbat, direksiyonEbat);
								// The centre is kept in touch coordinates, with y measured from
								// the bottom, so it can be compared with Touch.position directly;
								// the same example gives about (290, 311.6).
								direksiyonMerkez = new Vector2(direksiyonKonum.x + direksiyonKonum.width * 0.5f, Screen.height - direksiyonKonum.y - direksiyonKonum.height * 0.5f);
								direksiyonEgim = 0;

				}

				public float EgimiAl()
				{
								return direksiyonEgim;
				}
				public void Update()
				{
			
								if (direksiyonTutuluyor)
								{
												Vector2 dokunmaKonumu = new Vector2();
												foreach (Touch touch in Input.touches)
												{
																if (touch.fingerId == parmakId)
																{
																				dokunmaKonumu = touch.position;
																				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
																				{

																								direksiyonTutuluyor = false;

																				}
																}
												}

												// Vector2.Angle is unsigned, 0 to 180 from straight
												// up, so the side of the centre the finger is on
												// decides the sign of the change below.
												var m_Angle = Vector2.Angle(Vector2.up, dokunmaKonumu - direksiyonMerkez);

												// Near the centre the angle swings sharply for tiny
												// moves, so movement within 20 pixels does not turn
												// the wheel.
												if (Vector2.Distance(dokunmaKonumu, direksiyonMerkez) > 20)
												{
																if (dokunmaKonumu.x > direksiyonMerkez.x)
																{
																				direksiyonEgim -= (m_Angle - direksiyonEskiEgim);
																}
																else
																{
																				direksiyonEgim += (m_Angle - direksiyonEskiEgim);
																}
												}

												// Keeps the angle within ±maksimumDonusAcisi, ±500
												// by default.
												direksiyonEgim = direksiyonEgim > maksimumDonusAcisi ? maksimumDonusAcisi : direksiyonEgim < -maksimumDonusAcisi ? -maksimumDonusAcisi : direksiyonEgim;

												// Stored even inside the dead zone so the next frame
												// measures its change from where the finger is now.
												direksiyonEskiEgim = m_Angle;
								}
								else
								{
												foreach (Touch touch in Input.touches)
												{
																if (touch.phase == TouchPhase.Began)
																{
																				// Touch y is flipped into GUI coordinates before
																				// testing against the rectangle.
																				if (direksiyonKonum.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
																				{
																								direksiyonTutuluyor = true;
																								// The starting angle is recorded so the first held
																								// frame turns the wheel only by how far the finger
																								// then moves.
																								direksiyonEskiEgim = Vector2.Angle(Vector2.up, touch.position - direksiyonMerkez);
																								parmakId = touch.fingerId;
																				}
																}
												}

												if (!Mathf.Approximately(0, direksiyonEgim))
												{
																// Per-frame step back toward zero; 200 per second at
																// 0.02 s gives 4, so an angle of 10 goes to 6, then
																// 2, then snaps to 0 because the step exceeds what
																// is left.
																float direksiyonortalama = direksiyonDuzelmeHizi * Time.deltaTime;

																if (Mathf.Abs(direksiyonortalama) > Mathf.Abs(direksiyonEgim))
																{
																				direksiyonEgim = 0;
																}
																else if (direksiyonEgim > 0)
																{
																				direksiyonEgim -= direksiyonortalama;
																}
																else
																{
																				direksiyonEgim += direksiyonortalama;
																}
												}
								}
				}

				public void OnGUI()
				{

								Matrix4x4 m_Matrix = GUI.matrix;
				
								// Rotates all GUI drawing that follows; restoring the saved matrix
								// afterwards keeps other GUI drawing unrotated.
								GUIUtility.RotateAroundPivot(-direksiyonEgim, direksiyonKonum.center + deltaPivot);

								Color m_Color = GUI.color;
				
								m_Color.a=0.47f;
				
								GUI.color = m_Color;
								GUI.DrawTexture(direksiyonKonum, direksiyonTexture);

								GUI.matrix = m_Matrix;
				}
}
