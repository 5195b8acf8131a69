/*
 * Moves its object up at riseSpeed per second, fades the material alpha to 0 over lifeTime
 * seconds, then destroys the object.
 */
using UnityEngine;

// A popup text that rises, fades out and then removes itself.
[AddComponentMenu("Gameplay/Text Mesh Pop")]
public class TextMeshPop : MonoBehaviour
{
	public float riseSpeed = 2f;
	public float lifeTime = 1f;
	float age = 0;
	
	public void SetText(string text)
	{
		((TextMesh)GetComponent(typeof(TextMesh))).text = text;
	}
	
	public void Update()
	{
		age += Time.deltaTime;
		transform.position += Vector3.up * riseSpeed * Time.deltaTime;
		if (renderer) {
			Color color = renderer.material.color;
			// With lifeTime 1 and age 0.25, alpha is 0.75.
			color.a = Mathf.Clamp01(1 - age / lifeTime);
			renderer.material.color = color;
		}
		if (age >= lifeTime) Destroy(gameObject);
	}
}
