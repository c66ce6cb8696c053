using UnityEngine;

[System.Serializable]
[RequireComponent (typeof(Camera))]
public class TouchRotateAroundTransform : MonoBehaviour
{
	//max & min height of the camera
	public float minY = 2.8f;
	public float maxY = 5.29f;

	//it is the target which is followed by the camera
	public Transform pivotObject;

	//horizontal/vertical rotation sensitivity
	public Vector2 sensitivity = new Vector2(0.6f, 0.3f) ;

	public Vector2 touchPosition;

	public GUITexture gasPedal;
	public GUITexture brakePedal;
	public GUITexture transmissionControl;
	public TouchSteering steeringWheel;

	//cached transform
	private Transform myTransform;

	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
	}
	
	void Update ()
	{
		//if at least one finger is touching the screen
		if (Input.touchCount > 0)
		{	
			// Each moving touch adds its own orbit step, so two fingers dragging add their deltas
			// together.
			foreach(Touch aTouch in Input.touches)
			{
				//we store the positon of the touch
				touchPosition = aTouch.position;

				//get if the finger is moving and is not touching a GUITexture
				if(aTouch.phase == TouchPhase.Moved && !guiHit())
				{
					Vector2 fixedTouchDelta = FixedTouchDelta(aTouch);
					
					//store the current infos
					Quaternion cameraRot = myTransform.rotation;
					// Saved so that a step leaving the height band is undone whole rather than
					// clamped.
					Vector3 cameraPos = myTransform.position;
	
					//Camera orbit arround it's target
					myTransform.RotateAround(pivotObject.position, Vector3.up, fixedTouchDelta.x * sensitivity.x);
					// Pitch uses the camera's right axis after the yaw step above.
					myTransform.RotateAround(pivotObject.position, myTransform.right, -fixedTouchDelta.y * sensitivity.y);

					//if is out of height boundaries, restore previous position
					if(myTransform.position.y < minY || myTransform.position.y > maxY)
					{
						myTransform.position = cameraPos;
						myTransform.rotation = cameraRot;
					}
				}
			}
		}

		// Runs every frame, even with no touch, so the camera keeps facing a moving pivot.
		myTransform.LookAt(pivotObject.position);
	}

	//get the delta of the touch it have been lost between 2 frames
	//if 2 frames were lost, we multiply drag distance by 2
	public Vector2 FixedTouchDelta(Touch aTouch)
	{
		//get the lost time between frames
		float framesLocked = Time.deltaTime/aTouch.deltaTime;
		//compensation to avoid 0 or nan/inf value
		if(framesLocked == 0 || float.IsNaN(framesLocked) || float.IsInfinity(framesLocked)){
			// Falls back to the raw delta when the touch reports zero time. Example: frame 0.033s
			// over touch 0.0165s gives 2.
			framesLocked = 1;
		}

		return aTouch.deltaPosition * framesLocked;
	}	
	
	//this will return true if the touch is hitting one of the GUITextures
	public bool guiHit()
	{
		// Reads the touchPosition stored just before, so that field must be set first. Drags over
		// a pedal or the wheel do not orbit.
		return (gasPedal.HitTest(touchPosition) 
		        || brakePedal.HitTest(touchPosition) 
		        || transmissionControl.HitTest(touchPosition) 
		        || steeringWheel.checkTouch(touchPosition));
	}
}
