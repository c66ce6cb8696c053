using UnityEngine;

// Class returning the touch and the hit of the GameObject that is touched
[System.Serializable]
public class TouchInfos
{
	public bool isTouched;
	public RaycastHit hitInfo;
	public Touch touchInfo;

	//constructor for the class
	public TouchInfos(bool b, RaycastHit h, Touch t){
		isTouched = b;
		hitInfo = h;
		touchInfo = t;
	}

	//constructor for the class
	public TouchInfos(bool b){
		isTouched = b;
	}
}

[System.Serializable]
public class TouchSteering : MonoBehaviour
{
	//the camera that is used to check touched GameObjects
	public Camera camToUse;
	
	// The position where your first finger is touching
	private float firstAngle;
	
	// The angle where your finger is, beginning all over again.
	private float previousAngle;
	
	// It represents the rotation
	private float angleSum;
	
	//Used after release: it gives this value to the wheel since it doesn't read touch anymore
	// The normalization of the turn is used for the cab steering wheel
	public float normalizedTurn;
	public int MAX_ROTATION = 360;
	private float SPRING = 0.9f;
	
	// your object to be moved
	private Transform myTransform;
	
	// Avoid to make this division everytime
	private float ONE_UPON_MAX_ROTATION = 1f / 360;
	
	void Start()
	{
		myTransform = transform;
		// Runs at 30 Hz instead of every frame, so SPRING decays the wheel per tick whatever the
		// frame rate.
		InvokeRepeating("RotateWheelIfTouched", 0.1f, 1f/30);
	}
	
	// Rotates the wheel when it is touched
	public void RotateWheelIfTouched()
	{
		RaycastHit hit = new RaycastHit();
		// Matches by name, so any object with the same name also counts.
		TouchInfos touch = isGameObjectTouched(this.name);
		
		// If wheel is touched, add the finger's rotation to angleSum
		if (touch.isTouched) {
			hit = touch.hitInfo;
			//evite la creation d'un angle lorsqu'on touche le milieu du volant
			if(Vector3.Distance(hit.point, myTransform.position) > 0.02f){
					
				float newAngle;
					
				// A firstAngle of 0 marks a fresh grab. This tick only records the start angle and
				// adds no rotation.
				if(firstAngle == 0)
				{
					// Atan2(x, y) measures clockwise from screen-up, so up gives 0 and right gives
					// 90.
					firstAngle = Mathf.Atan2((hit.point.x - myTransform.position.x), ((hit.point.y - myTransform.position.y))) * Mathf.Rad2Deg;
					previousAngle = (360 + firstAngle) % 360; //converti l'angle entre 0 et 360
				}
				else
				{
					// Normalised to 0..360; -30 becomes 330. A jump above 300 degrees counts as a
					// wrap: 350 to 10 adds +20, and 10 to 350 adds -20.
					newAngle   = (360 + Mathf.Atan2((hit.point.x - myTransform.position.x), ((hit.point.y - myTransform.position.y))) * Mathf.Rad2Deg) % 360;
					
					//evite le changement d'angle lors de la transition 0/360
					if(Mathf.Abs(newAngle - previousAngle) <= 300)
						angleSum += (newAngle - previousAngle);				
					else if(newAngle - previousAngle < 0)
						angleSum += 360 + (newAngle - previousAngle);	
					else
						angleSum += (newAngle - previousAngle) - 360;
				
					// With MAX_ROTATION at 360 this keeps normalizedTurn within -1..1.
					angleSum = Mathf.Clamp(angleSum, -MAX_ROTATION, MAX_ROTATION); //limite la rotation
				
					previousAngle = newAngle;
				}
			}			
		} else {
			
			firstAngle = 0; //When we release our finger, the next touch is like the first touch of a normal use
			
			previousAngle = 0;
			
			// After release the wheel loses 10% per tick: 100, 90, 81 and so on, snapping to zero
			// below 1.
			angleSum *= SPRING; //continue rotation with ralentment
			
			//pour eviter les rotations infinies
			if(Mathf.Abs(angleSum) < 1)
				angleSum = 0;
		}
		
		//used for cab wheel animation
		normalizedTurn = angleSum * ONE_UPON_MAX_ROTATION;
		// Sets the whole rotation, so any other tilt on this object is replaced.
		myTransform.eulerAngles = new Vector3(0,0,-angleSum);
	}
	
	//check if the GameObject with the script atached is touched
	public TouchInfos isGameObjectTouched(string objName) {
		foreach (Touch touch in Input.touches) {
			var pos = touch.position;
			Ray ray = camToUse.ScreenPointToRay(pos);
			RaycastHit hit = new RaycastHit();
			
			if (Physics.Raycast(ray, out hit)) {
				if (hit.collider.gameObject.name == objName) {
					return new TouchInfos(true, hit, touch);
				}
			}
		}
		// With no touch on the wheel, hit and touch stay at their defaults.
		return new TouchInfos(false);
	}
		
	//check if the position is hitting the GameObject with the script
	public bool checkTouch(Vector2 position)
	{
		foreach(Touch aTouch in Input.touches)
		{
			Ray ray = camToUse.ScreenPointToRay(position);	
			RaycastHit hit = new RaycastHit();
			if(Physics.Raycast(ray, out hit) && hit.collider.gameObject.name == this.name)
			{
				    return true;   
			}
		}
		return false;
	}
		
}
