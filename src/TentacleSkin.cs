/*
 * Keeps a chain of skin parts in step with the segments of the TentacleBase on the same object.
 * Each segment owns one TentacleSkinPart with three transforms; on an add, a new part is spliced
 * in so the previous part's tail follows the new segment, and on a break, the cut part is laid out
 * on its own segment and the previous part is closed off.
 */
using System;
using UnityEngine;

[AddComponentMenu("Squid/Tentacle Skin")]
[System.Serializable]
public class TentacleSkin : MonoBehaviour
{
  /// <summary>
  /// Used in order per segment and wrapped back to 0; each prefab needs at least three
  /// tentacleParts.
  /// </summary>
  public TentacleSkinPart [] tentaclePrefabs;

  private TentacleBase tentacleBase;

  /// <summary>
  /// Applied wherever a skin transform is parented directly to a segment; links between skin
  /// transforms use identity.
  /// </summary>
  private Quaternion rotationCorrection;

  public void Start()
  {
    // Null unless a TentacleBase sits on this same GameObject.
    tentacleBase = (TentacleBase) this.GetComponent(typeof(TentacleBase));
    Messenger.instance.Listen("squidy", this);
    rotationCorrection = Quaternion.FromToRotation(Vector3.up, -Vector3.right)
      * Quaternion.FromToRotation(Vector3.forward, -Vector3.forward);
  }

  /// <summary>
  /// Every skin hears every message, so only this base's segments are handled.
  /// </summary>
  public void _TentacleSegmentAdded(MessageTentacleSegmentAdded msg)
  {
    if (tentacleBase == msg.tentacle.@base)
        AddTentacleSkin(msg.tentacle);
  }

  private void AddTentacleSkin(Tentacle newTentacle)
  {
    TentacleSkinPart tentacleSkinPart = null;
    // A count of 1 means the new segment is the root, since TentacleBase appends it before sending
    // the message. The three transforms chain off the segment, each 1.5 units further along local
    // z.
    if (tentacleBase.tentacles.Count == 1) {
      tentacleSkinPart = (TentacleSkinPart) Instantiate(tentaclePrefabs[0], Vector3.zero, Quaternion.identity);
      tentacleSkinPart.tentacleSequenceIndex = 0;
      tentacleSkinPart.tentacleParts[0].parent = newTentacle.transform;
      tentacleSkinPart.tentacleParts[0].localPosition = new Vector3(0, 0, 1.5f);
      tentacleSkinPart.tentacleParts[0].localRotation = rotationCorrection;
      tentacleSkinPart.tentacleParts[0].localScale = new Vector3(1, 1, 1);
      tentacleSkinPart.tentacleParts[1].parent = tentacleSkinPart.tentacleParts[0];
      tentacleSkinPart.tentacleParts[1].localPosition = new Vector3(0, 0, 1.5f);
      tentacleSkinPart.tentacleParts[1].localRotation = Quaternion.identity;
      tentacleSkinPart.tentacleParts[1].localScale = new Vector3(1, 1, 1);
      tentacleSkinPart.tentacleParts[2].parent = tentacleSkinPart.tentacleParts[1];
      tentacleSkinPart.tentacleParts[2].localPosition = new Vector3(0, 0, 1.5f);
      tentacleSkinPart.tentacleParts[2].localRotation = Quaternion.identity;
      tentacleSkinPart.tentacleParts[2].localScale = new Vector3(1, 1, 1);
      newTentacle.tentacleSkin = tentacleSkinPart;
      tentacleSkinPart.tentacle = newTentacle;
    } else {
      // Splice: the new part's root hangs at the previous part's middle, the previous part's tip
      // moves onto the new segment, and the new middle and tip hang off that tip, so each part
      // spans two segments.
      TentacleSkinPart previousSkin = newTentacle.previous.tentacleSkin;
      int sequenceIndex = previousSkin.tentacleSequenceIndex + 1;
      // Wraps past the last prefab: with 3 prefabs, index 2 is followed by 0.
      if (sequenceIndex == tentaclePrefabs.Length)
        sequenceIndex = 0;
      tentacleSkinPart = (TentacleSkinPart) Instantiate(tentaclePrefabs[sequenceIndex], Vector3.zero, Quaternion.identity);
      tentacleSkinPart.tentacleSequenceIndex = sequenceIndex;
      tentacleSkinPart.tentacleParts[0].parent = previousSkin.tentacleParts[1];
      tentacleSkinPart.tentacleParts[0].localPosition = new Vector3(0, 0, 0);
      tentacleSkinPart.tentacleParts[0].localRotation = Quaternion.identity;
      tentacleSkinPart.tentacleParts[0].localScale = new Vector3(1, 1, 1);
      previousSkin.tentacleParts[2].parent = newTentacle.transform;
      previousSkin.tentacleParts[2].localPosition = new Vector3(0, 0, 0);
      previousSkin.tentacleParts[2].localRotation = rotationCorrection;
      previousSkin.tentacleParts[2].localScale = new Vector3(1, 1, 1);
      tentacleSkinPart.tentacleParts[1].parent = previousSkin.tentacleParts[2];
      tentacleSkinPart.tentacleParts[1].localPosition = new Vector3(0, 0, 0);
      tentacleSkinPart.tentacleParts[1].localRotation = Quaternion.identity;
      tentacleSkinPart.tentacleParts[1].localScale = new Vector3(1, 1, 1);
      tentacleSkinPart.tentacleParts[2].parent = tentacleSkinPart.tentacleParts[1];
      tentacleSkinPart.tentacleParts[2].localPosition = new Vector3(0, 0, 1.5f);
      tentacleSkinPart.tentacleParts[2].localRotation = Quaternion.identity;
      tentacleSkinPart.tentacleParts[2].localScale = new Vector3(1, 1, 1);
      newTentacle.tentacleSkin = tentacleSkinPart;
      tentacleSkinPart.tentacle = newTentacle;
    }
  }

  public void _TentacleSegmentBroken(MessageTentacleSegmentBroken msg)
  {
    // Matches on the message's base, since the broken segment's @base is already cleared by
    // BreakTentacle.
    if (tentacleBase == msg.@base)
        BreakTentacleSkin(msg.tentacle, msg.previousTentacle);
  }

  /// <summary>
  /// Undoes the splice: the broken skin is relaid exactly as a root skin on its own segment, and
  /// the previous skin becomes the new end of the chain.
  /// </summary>
  private void BreakTentacleSkin(Tentacle brokenTentacle, Tentacle previousTentacle)
  {
    TentacleSkinPart brokenTentacleSkin = brokenTentacle.tentacleSkin;
    brokenTentacleSkin.tentacleParts[0].parent = brokenTentacle.transform;
    brokenTentacleSkin.tentacleParts[0].localPosition = new Vector3(0, 0, 1.5f);
    brokenTentacleSkin.tentacleParts[0].localRotation = rotationCorrection;
    brokenTentacleSkin.tentacleParts[0].localScale = new Vector3(1, 1, 1);
    brokenTentacleSkin.tentacleParts[1].parent = brokenTentacleSkin.tentacleParts[0];
    brokenTentacleSkin.tentacleParts[1].localPosition = new Vector3(0, 0, 1.5f);
    brokenTentacleSkin.tentacleParts[1].localRotation = Quaternion.identity;
    brokenTentacleSkin.tentacleParts[1].localScale = new Vector3(1, 1, 1);
    brokenTentacleSkin.tentacleParts[2].parent = brokenTentacleSkin.tentacleParts[1];
    brokenTentacleSkin.tentacleParts[2].localPosition = new Vector3(0, 0, 1.5f);
    brokenTentacleSkin.tentacleParts[2].localRotation = Quaternion.identity;
    brokenTentacleSkin.tentacleParts[2].localScale = new Vector3(1, 1, 1);
    // A cut root has no previous skin to close off.
    if (previousTentacle == null)
        return;
    TentacleSkinPart previousTentacleSkin = previousTentacle.tentacleSkin;
    // Part 0 is reattached as it was when added: under the earlier skin's middle, or on the
    // segment itself for the root.
    if (previousTentacle.previous != null) {
      previousTentacleSkin.tentacleParts[0].parent = previousTentacle.previous.tentacleSkin.tentacleParts[1];
      previousTentacleSkin.tentacleParts[0].localPosition = new Vector3(0, 0, 0);
      previousTentacleSkin.tentacleParts[0].localRotation = Quaternion.identity;
      previousTentacleSkin.tentacleParts[0].localScale = new Vector3(1, 1, 1);
    } else {
      previousTentacleSkin.tentacleParts[0].parent = previousTentacle.transform;
      previousTentacleSkin.tentacleParts[0].localPosition = new Vector3(0, 0, 1.5f);
      previousTentacleSkin.tentacleParts[0].localRotation = rotationCorrection;
      previousTentacleSkin.tentacleParts[0].localScale = new Vector3(1, 1, 1);
    }
    // The middle goes straight onto this segment and the tip 1.5 beyond it, taking the tip back
    // from the cut segment.
    previousTentacleSkin.tentacleParts[1].parent = previousTentacle.transform;
    previousTentacleSkin.tentacleParts[1].localPosition = new Vector3(0, 0, 0);
    previousTentacleSkin.tentacleParts[1].localRotation = rotationCorrection;
    previousTentacleSkin.tentacleParts[1].localScale = new Vector3(1, 1, 1);
    previousTentacleSkin.tentacleParts[2].parent = previousTentacleSkin.tentacleParts[1];
    previousTentacleSkin.tentacleParts[2].localPosition = new Vector3(0, 0, 1.5f);
    previousTentacleSkin.tentacleParts[2].localRotation = Quaternion.identity;
    previousTentacleSkin.tentacleParts[2].localScale = new Vector3(1, 1, 1);
  }
}
