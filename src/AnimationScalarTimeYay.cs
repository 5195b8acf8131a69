/*
 * Each frame, sets the "idle" animation's normalized time to GlobalScalarField.GetValue at this
 * object's position.
 */
using UnityEngine;
 
[System.Serializable]
public class AnimationScalarTimeYay : MonoBehaviour {
    public void Update () {
		animation["idle"].normalizedTime = GlobalScalarField.GetValue( transform.position );
    }
}
