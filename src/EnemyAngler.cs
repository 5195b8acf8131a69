using UnityEngine;

// Angler: the plain BaseEnemy behaviour; GameSounds picks its sounds by this type.
[System.Serializable]
public class EnemyAngler : BaseEnemy {
}
