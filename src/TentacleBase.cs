/*
 * Builds a physics chain of tentacle segments hanging from the parent object's rigidbody, each
 * jointed to the one before it and linked by previous and next. After every add or break,
 * BuildList rewalks the next links from firstTentacle and UpdateTentacles grades mass, drag, joint
 * limits and transparency from root to tip. BreakTentacle cuts a segment loose and announces it;
 * the skin reacts to both messages.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("Squid/Tentacle Base")]
[System.Serializable]
public class TentacleBase : MonoBehaviour
{
  public Squid squid;

  public Color innerColor = Color.white;
  public Color outerColor = Color.white;
  public Color glowColor = Color.white;
  public Color innerColorDamage = Color.white;
  public Color outerColorDamage = Color.white;
  public Color glowColorDamage = Color.white;
  public int stickyCount = 0;

  public float hue = 0;

  /// <summary>
  /// Chain order from firstTentacle, with index 0 at the root.
  /// </summary>
  public System.Collections.ArrayList tentacles = new System.Collections.ArrayList();

  /// <summary>
  /// Array copy of tentacles made by BuildList; FixedUpdate iterates it.
  /// </summary>
  public Tentacle [] tentaclesC;

  public Tentacle firstTentacle;

  /// <summary>
  /// All eight are added during the Start call itself, since the coroutine never waits.
  /// </summary>
  public IEnumerator Start() {
    for (int i = 0; i < 8; i++)
    {
      AddTentacle();
    }
    yield break;
  }

  /// <summary>
  /// The height value is clamped to 0..1 by Mathf.Lerp and mapped onto 1 to 10, e.g. 0.5 gives 5.5,
  /// so a dragBase of 0.2 becomes 1.1.
  /// </summary>
  public void FixedUpdate()
  {
    foreach (Tentacle tentacle in tentaclesC)
    {
      float positionTop = Gameplay.use.heightMonitor.GetPositionTop(tentacle.transformC.position.y);
      positionTop = Mathf.Lerp(1f, 10f, positionTop);
      tentacle.rigidbodyC.drag = tentacle.dragBase * positionTop;
    }
  }

  public void UpdateTentacles()
  {
    // Calculate squid's color
    float hueColor = hue / stickyCount;
    Color squidColor = new ColorHSV(hueColor, Helpers.PercentInRange(stickyCount, 0, 6), 1).ToColor();

    foreach (Tentacle tentacle in tentacles)
    {
      tentacle.connected = false;
    }

    ArrayList oldList = tentacles;
    tentacles = new ArrayList();
    BuildList();

    // count is a float so i / count below divides as floats rather than truncating to 0.
    float count = tentacles.Count;
    // N = 1 + (0 + 1 + ... + count-1); for 8 segments N = 29, so massCap = 30 / 29 ≈ 1.03.
    int N = 1;
    for (int i = 0; i < count; ++i)
    {
      N += i;
    }

    float massCap = 30f/N;

    for (int i = 0; i < count; ++i) {
      Tentacle tentacle = (Tentacle)tentacles[i];
      float massMod = Helpers.RemapRange(i, 0, count, 0.98f, 0.02f);
      float dragMod = Helpers.RemapRange(i, 0, count, 0.8f, 0.2f);
      tentacle.rigidbodyC.mass = ((count - i) * massCap)*massMod;
      tentacle.dragBase = i / count * 3.6f * dragMod + 0.06f;
      tentacle.rigidbodyC.angularDrag = i / count * 1.9f * dragMod + 0.06f;
      tentacle.position = i / count;
      tentacle.positionCount = i;

      // Fade far back tentacles
      float portion = Helpers.RemapRange(i, 0 + (count / 1.5f), count, 1, 0.2f);
      tentacle.tentacleSkin.SetTransparency(portion);

      // Base joint of tentacle
      ConfigurableJoint joint = (ConfigurableJoint)(tentacle.GetComponent(typeof(ConfigurableJoint))); 
      // SoftJointLimit is a struct, so it is copied, edited and assigned back. Limits widen with
      // index: i = 4 of 8 gives -30 to 30 degrees, the root -5 to 5.
      SoftJointLimit lowLimit = joint.lowAngularXLimit;
      lowLimit.limit = (i / count * -50f - 5f);
      joint.lowAngularXLimit = lowLimit;
      SoftJointLimit highLimit = joint.highAngularXLimit;
      highLimit.limit = (i / count * 50f + 5f);
      joint.highAngularXLimit = highLimit;
      SoftJointLimit yLimit = joint.angularYLimit;
      yLimit.limit = (i / count * 50f + 5f);
      joint.angularYLimit = yLimit;
      joint.angularXMotion = ConfigurableJointMotion.Limited;
      joint.angularYMotion = ConfigurableJointMotion.Limited;
    }
  }

  /// <summary>
  /// Tags the first segment of the old array no longer reached from firstTentacle with
  /// TentacleBroken, once per call; the old array must be scanned before it is replaced.
  /// </summary>
  public void BuildList()
  {
    tentacles.Clear();
    RecurseBuildList(firstTentacle);
    bool broken = false;
    foreach (Tentacle t in tentaclesC)
    {
      if (!tentacles.Contains(t) && !broken)
      {
        t.gameObject.AddComponent(typeof(TentacleBroken));
        broken = true;
      }
    }
    tentaclesC = (Tentacle[])tentacles.ToArray(typeof(Tentacle));
  }

  public void RecurseBuildList(Tentacle t)
  {
    tentacles.Add(t);
    if (t.next)
      RecurseBuildList(t.next);
  }

  /// <summary>
  /// The first segment hangs from the parent's rigidbody at this transform's position, later ones
  /// from the last segment at its nextPosition in world space.
  /// </summary>
  public void AddTentacle()
  {
    int tentacleID = tentacles.Count;

    Vector3 pos = Vector3.zero;
    Rigidbody body = null;
    Vector3 sFactor = Vector3.zero;
    Tentacle father = null;

    if (tentacles.Count == 0)
    {
      body = transform.parent.rigidbody;
      pos = transform.position;
    }
    else
    {
      father = (Tentacle)tentacles[tentacles.Count - 1];
      body = father.rigidbody;
      pos = father.transform.TransformPoint(father.nextPosition);
    }

    Tentacle t = (Tentacle)Instantiate(Prefabs.instance.tentacle, body.position, body.rotation);
    t.@base = this;
    if (father)
    {
      father.next = t;
      t.previous = father;
    }
    else
    {
      t.connectedToBase = true;
      firstTentacle = t;
    }

    float scaleFuck = UnityEngine.Random.Range(0.8F, 1.2F);
    t.transform.localScale = new Vector3(t.transform.localScale.x, t.transform.localScale.y, scaleFuck);
    t.transform.position = pos;

    // Position and roll are locked and swing limited to ±40 degrees; UpdateTentacles at the end
    // overwrites these swing limits by index.
    ConfigurableJoint joint = (ConfigurableJoint)(t.gameObject.AddComponent(typeof(ConfigurableJoint)));
    joint.xMotion = ConfigurableJointMotion.Locked;
    joint.yMotion = ConfigurableJointMotion.Locked;
    joint.zMotion = ConfigurableJointMotion.Locked;
    joint.angularXMotion = ConfigurableJointMotion.Limited;
    joint.angularYMotion = ConfigurableJointMotion.Limited;
    joint.angularZMotion = ConfigurableJointMotion.Locked;
    SoftJointLimit lowLimit = joint.lowAngularXLimit;
    lowLimit.limit = -40f;
    joint.lowAngularXLimit = lowLimit;
    SoftJointLimit highLimit = joint.highAngularXLimit;
    highLimit.limit = (40f);
    joint.highAngularXLimit = highLimit;
    SoftJointLimit yLimit = joint.angularYLimit;
    yLimit.limit = (40f);
    joint.angularYLimit = yLimit;
    joint.anchor = Vector3.zero;
    joint.connectedBody = body;
    joint.configuredInWorldSpace = false;

    // Projection pulls a non-root segment back onto its joint once it drifts past 0.25.
    if (firstTentacle != t) { 
      joint.projectionMode = JointProjectionMode.PositionAndRotation;
      joint.projectionDistance = 0.25f;
    }
    // Added before the message below, so TentacleSkin sees a count of 1 for the root.
    tentacles.Add(t);
    // Covers every Tentacle in the scene, other bases' included.
    Tentacle [] segments = (Tentacle []) FindObjectsOfType(typeof(Tentacle));
    foreach (Tentacle tentacle in segments)
    {
      if (tentacle != t)
      {
        Physics.IgnoreCollision(tentacle.collider, t.collider);
      }
    }

    // The next lines read t.tentacleSkin, which TentacleSkin assigns while handling this message.
    new MessageTentacleSegmentAdded(t);

    t.tentacleSkin.SetColor(innerColor, outerColor, glowColor);
    UpdateTentacles();
  }

  /// <summary>
  /// The joint loses its connected body and all motion but z position, so the cut part falls free
  /// of the chain.
  /// </summary>
  public void BreakTentacle(Tentacle tentacleToBreak)
  {
    ConfigurableJoint joint = (ConfigurableJoint)(tentacleToBreak.GetComponent(typeof(ConfigurableJoint)));
    joint.xMotion = ConfigurableJointMotion.Free;
    joint.yMotion = ConfigurableJointMotion.Free;
    joint.zMotion = ConfigurableJointMotion.Locked;
    joint.angularXMotion = ConfigurableJointMotion.Free;
    joint.angularYMotion = ConfigurableJointMotion.Free;
    joint.angularZMotion = ConfigurableJointMotion.Free;
    joint.connectedBody = null;
    joint.configuredInWorldSpace = true;

    Tentacle previousTentacle = null;

    // Kept for the broken message, so the skin can close off the previous segment.
    if (tentacleToBreak.previous)
    {
      previousTentacle = tentacleToBreak.previous;
      tentacleToBreak.previous.next = null;
      tentacleToBreak.previous = null;
    }

    System.Collections.ArrayList eggsDetached = new System.Collections.ArrayList();

    // Walks from the tip back to the broken segment, detaching it and all segments after it; index
    // 0 is never visited, so the first segment cannot lose its stickies here. A sticky's disconnect
    // rebuilds tentacles, so the walk keeps the list it started with.
    ArrayList chain = tentacles;
    for (int i = chain.Count-1; i > 0; i--)
    {
      Tentacle t = (Tentacle)chain[i];
      t.connected = false;
      t.connectedToBase = false;
      Sticky [] stickies = (Sticky [])t.stickies.ToArray(typeof(Sticky));

      foreach (Sticky sticky in stickies)
      {
        if (sticky)
        {
          Egg egg = (Egg) sticky.GetComponent(typeof(Egg));
          if (egg)
          {
            eggsDetached.Add(egg);
          }
          sticky.StartCoroutine(sticky.Disconnect());
        }
      }
      // Cleared after the stickies so their disconnect still reaches the base.
      t.@base = null;

      if (t == tentacleToBreak) {
        break;
      }
    }

    // One message for all eggs, sent only when at least one was found.
    if (eggsDetached.Count > 0)
      new MessageEggsDetached((Egg [])eggsDetached.ToArray(typeof(Egg)));

    // If the root is broken, firstTentacle and the next links are unchanged, so every segment
    // stays listed and none gets TentacleBroken.
    BuildList();

    new MessageTentacleSegmentBroken(tentacleToBreak, previousTentacle, this);
  }

  public void OnDrawGizmos()
  {
    Gizmos.color = Color.red;
    Color col = Gizmos.color;
    col.a = 1f;
    Gizmos.color = col;
    Gizmos.DrawWireSphere(transform.position, 0.1f);
  }
}
