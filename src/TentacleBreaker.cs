/*
 * Breaks any segment tagged "Tentacle" that hits this object, when that segment still has a base.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TentacleBreaker : MonoBehaviour
{
  public void OnCollisionEnter(Collision col) {
    if (col != null) {
      if (col.gameObject.tag == "Tentacle") {
        Tentacle t = (Tentacle)(col.collider.GetComponent(typeof(Tentacle)));
        if (t.@base) t.@base.BreakTentacle(t);
      }
    }
  }
}
