using UnityEngine;

// Clam: the plain BaseEnemy behaviour; GameSounds picks its sounds by this type.
[System.Serializable]
public class EnemyClam : BaseEnemy {
}
