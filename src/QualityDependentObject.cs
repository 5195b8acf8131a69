using UnityEngine;
using System.Collections;

/// <summary>
/// When attached to a GameObject, this script will activate or deactivate
/// this GameObject and all of its children based on the current quality
/// setting.
/// </summary>
[System.Serializable]
public class QualityDependentObject : MonoBehaviour {
	public int disableIndex = 0;
	public bool disableChildren = true;
	
	/// <summary>
	/// Waits frame by frame until the quality manager has a current setting.
	/// </summary>
	public IEnumerator Start() {
		while (QualityManager.instance.currentSetting == null) {
			yield return null;
		}
		UpdateActiveState(QualityManager.instance.currentSetting.qualityLevelIndex);		
	}

 	private void UpdateActiveState(int newQualityIndex) {
		// Active only above disableIndex, e.g. disableIndex 0 keeps the object off at level 0 and
		// on at 1 and up.
		bool isActive = newQualityIndex > disableIndex;
		if (disableChildren) {
			gameObject.SetActiveRecursively(isActive);
		} else {
			gameObject.active = isActive;
		}
	}	
}
