/*
 * Removes a segment cut from a chain along with every segment after it. Start snapshots that run
 * through the next links, waits half a second, starts Twitch without waiting for it, and runs
 * FadeOut to completion before Kill destroys each snapshotted segment.
 */
using System;
using System.Collections;
using UnityEngine;


[AddComponentMenu("Squid/Tentacle Broken")]
[System.Serializable]
public class TentacleBroken : MonoBehaviour
{
  private System.Collections.ArrayList tentacles = new System.Collections.ArrayList();
  private Tentacle [] tentaclesC;


  public IEnumerator Start() {
    RecurseBuildList((Tentacle)GetComponent(typeof(Tentacle)));
    tentaclesC = (Tentacle[])tentacles.ToArray(typeof(Tentacle));
    yield return new WaitForSeconds(0.5F);
    StartCoroutine(Twitch());
    yield return StartCoroutine(FadeOut());
    Kill();
    yield break;
  }

  public IEnumerator Twitch() {
    yield return new WaitForSeconds(0.1F);
    foreach (Tentacle t in tentaclesC)
    {
      // Random velocity kick of up to 800 and an 800-magnitude spin about a random axis, both
      // ignoring mass.
      t.rigidbodyC.AddForce(UnityEngine.Random.insideUnitSphere * 800, ForceMode.VelocityChange);
      t.rigidbodyC.AddRelativeTorque(UnityEngine.Random.onUnitSphere * 800, ForceMode.VelocityChange);
    }

    yield break;
  }

  public IEnumerator FadeOut() {
    float fade = 0F;
    while (fade < 1) {
      foreach (Tentacle t in tentaclesC) {
        // Scaling white fades alpha too; fade steps by deltaTime / 1.5, so it lasts about 1.5
        // seconds.
        t.tentacleSkin.renderer.material.color = (Color.white * (1-fade));
      }
      yield return new WaitForEndOfFrame();
      fade += Time.deltaTime / 1.5F;
    }
    yield break;
  }

  public void Kill()
  {
    foreach (Tentacle t in tentaclesC)
    {
      GameObject.Destroy(t.gameObject);
    }
  }

  public void RecurseBuildList(Tentacle t)
  {
    tentacles.Add(t);
    if (t.next)
      RecurseBuildList(t.next);
  }
}
