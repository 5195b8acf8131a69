/*
 * Holds one segment's three skin transforms and its colors. SetColor and SetTransparency store
 * values and recolor the renderer: inner, outer and glow colors run from a damage color to the
 * normal color by the tentacle's health, then scale by transparency.
 */
using System;
using UnityEngine;

[AddComponentMenu("Squid/Tentacle Skin Part")]
[System.Serializable]
public class TentacleSkinPart : MonoBehaviour
{
  /// <summary>
  /// Root, middle and tip, as hung by TentacleSkin.
  /// </summary>
  public Transform [] tentacleParts;

  public int tentacleSequenceIndex = 0;
  public int innerMaterialIndex = 0;
  public int outerMaterialIndex = 1;

  private Color innerColor = Color.white;
  private Color outerColor = Color.white;
  private Color glowColor = Color.white;
  private Color innerColorDamage = Color.red;
  private Color outerColorDamage = Color.red;
  private Color glowColorDamage = Color.red;

  private float currentTransparency = 1;

  [HideInInspector]
  public Tentacle tentacle;

  public void SetTransparency(float alpha)
  {
    currentTransparency = alpha;
    UpdateColor();
  }

  public void SetColor(Color innerColor, Color outerColor, Color glowColor)
  {
    this.innerColor = innerColor;
    this.outerColor = outerColor;
    this.glowColor = glowColor;
    UpdateColor();
  }
  public void UpdateColor()
  {
    Material [] materials = this.renderer.materials;
    // Multiplying scales alpha too; with health 0.5 and transparency 0.5, white over red gives (1,
    // 0.5, 0.5, 1), then (0.5, 0.25, 0.25, 0.5).
    materials[innerMaterialIndex].color = Color.Lerp(innerColorDamage, innerColor, tentacle.health)*currentTransparency;
    materials = this.renderer.materials;
    materials[outerMaterialIndex].color = Color.Lerp(outerColorDamage, outerColor, tentacle.health)*currentTransparency;
    materials = this.renderer.materials;
    materials[outerMaterialIndex].SetColor("_Glow_Color", Color.Lerp(glowColorDamage, glowColor, tentacle.health)*currentTransparency);
  }
}
