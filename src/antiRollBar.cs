/*
 * Each physics step, measures how far the left and right suspensions are extended and pushes one
 * side of the body down and the other up in proportion to the difference, resisting body roll.
 */
using UnityEngine;

[System.Serializable]
public class antiRollBar : MonoBehaviour
{
    public WheelCollider WheelL;
    public WheelCollider WheelR;
    public float AntiRoll = 5000.0f;
 
    void FixedUpdate () 
    {   		
        WheelHit hit = new WheelHit();
        float travelL = 1.0f;  
        float travelR= 1.0f;
 
        bool groundedL = WheelL.GetGroundHit(out hit);
 
        // Travel is the suspension extension as a fraction of suspensionDistance; a wheel off the
        // ground stays at 1.
        if (groundedL)
            travelL = (-WheelL.transform.InverseTransformPoint(hit.point).y - WheelL.radius) / WheelL.suspensionDistance;
 
        bool groundedR = WheelR.GetGroundHit(out hit);
 
 
        if (groundedR)
            travelR = (-WheelR.transform.InverseTransformPoint(hit.point).y - WheelR.radius) / WheelR.suspensionDistance;
 
        // Example: travelL 0.8 and travelR 0.3 give 0.5 × 5000 = 2500, pushing the left side down
        // and the right side up.
        float antiRollForce = (travelL - travelR) * AntiRoll;
 
        if (groundedL)
            rigidbody.AddForceAtPosition(WheelL.transform.up * -antiRollForce,WheelL.transform.position); 
        if (groundedR)
            rigidbody.AddForceAtPosition(WheelR.transform.up * antiRollForce,WheelR.transform.position); 
    }
}
