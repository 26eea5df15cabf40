/*
 * Turns touch gestures into orbit, zoom and reset on two target objects, but only while OnPress
 * reports the object as pressed. A one-finger drag rotates _OrbitTargetX about its x axis and
 * _OrbitTargetY about its y axis. Two fingers step the scale of _OrbitTargetX up or down. Two
 * touch-begins less than 0.3 s apart reset both targets.
 */
using UnityEngine;

public class Fish_OrbitControl : MonoBehaviour 
{
		public GameObject _OrbitTargetX;
		public GameObject _OrbitTargetY;
		private Vector2 _PrePoint ;
		private float _initTouchDist;
		private float _fTime;
		private bool _isDoubleTab;
		private bool _isPress;

		void Update()
		{
				// _fTime measures the time since the last touch began. It stops growing near 0.5 s
				// because only the 0.3 s threshold is ever checked.
				if(_fTime < 0.5f)
						_fTime += Time.deltaTime;
				if(_isPress)
				{
						// The reset runs on the frame after the second tap, because the flag is
						// only set further down in this method.
						if(_isDoubleTab)
						{
								_OrbitTargetX.transform.localRotation = Quaternion.identity;
								_OrbitTargetX.transform.localScale = Vector3.one;
								_OrbitTargetY.transform.localRotation = Quaternion.identity;
								_isDoubleTab = false;
						}
						int iTouchCnt = Input.touchCount;
						if(iTouchCnt == 0 || iTouchCnt > 2)
								return;
						// 한손가락으로 드래그할때 회전
						if(iTouchCnt == 1)
						{
								Touch touch = Input.GetTouch(0);
								if(touch.phase == TouchPhase.Began)
								{
										// For example, if a finger lifts and touches again 0.2 s
										// after the previous touch began, the gesture counts as a
										// double tap. Either way the timer restarts from this
										// touch.
										if(_fTime < 0.3f)
										{
												_isDoubleTab = true;
												_fTime = 0;
										}
										else
										{
												_fTime = 0;
										}

										_PrePoint = touch.position;
								}
								if(touch.phase == TouchPhase.Moved)
								{
										// The drag delta is divided by 1.5 to get degrees. A
										// 30-pixel upward move gives (y - (y + 30)) / 1.5 = -20
										// degrees about x.
										_OrbitTargetX.transform.Rotate((_PrePoint.y - touch.position.y) / 1.5f, 0, 0);
										_OrbitTargetY.transform.Rotate(0, (_PrePoint.x - touch.position.x) / 1.5f, 0);
										_PrePoint = touch.position;
								}
						}
						// 두손가락으로 드래그할때 확대
						if(iTouchCnt > 1)
						{
								// The current finger distance is compared with the distance stored
								// on the previous two-finger frame. Each frame changes the scale
								// by at most one 0.1 step. Growth happens only while scale x is
								// below 2.0, and shrinking only while it is above 0.5.
								if(Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) > _initTouchDist )
								{
										if(_OrbitTargetX.transform.localScale.x < 2.0f)
												_OrbitTargetX.transform.localScale  += new Vector3(0.1f, 0.1f, 0.1f);
								}
								else if(Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) < _initTouchDist)
								{
										if(_OrbitTargetX.transform.localScale.x > 0.5f)
												_OrbitTargetX.transform.localScale  -= new Vector3(0.1f, 0.1f, 0.1f);
								}
								_initTouchDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
						}
				}
				
		}
		void Start()
		{
		}

		/// <summary>
		/// This is the only place the pressed state changes. While it is false, Update only
		/// advances the tap timer.
		/// </summary>
		void OnPress(bool _isDown)
		{
				_isPress = _isDown;
		}
}
