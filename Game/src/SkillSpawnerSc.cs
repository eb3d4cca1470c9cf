using UnityEngine;

/// <summary>
/// The touch point of a skill pickup, its child "SkillSpawner" (tag "SkillSpawner"). The tile that
/// lays the pickup picks the skill, and the runner starts it on touch: 1 super run, 2 shield,
/// 3 magnet, 4 bonus brain.
/// </summary>
[System.Serializable]
public class SkillSpawnerSc : MonoBehaviour
{
	public int SkillType;
}
