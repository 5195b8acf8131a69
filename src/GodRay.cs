/*
 * Each frame, snaps to the target's position and turns to face the main camera.
 */
using UnityEngine;
 
[System.Serializable]
public class GodRay : MonoBehaviour {
 public Transform target;
 private Transform transformC;
 private Transform cameraC;
 
 public void Awake() {
  transformC = transform;
  // Looked up once, so Camera.main must exist when Awake runs.
  cameraC = Camera.main.transform;
 }
 
 public void Update() {
  transformC.position = target.position;
  transformC.LookAt( cameraC );
 }
}
