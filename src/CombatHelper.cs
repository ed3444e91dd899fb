using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Combat data: encounter files, enemy stat files and their sprites (same index as EnemyTexts).
/// </summary>
public class CombatHelper : MonoBehaviour {

	public List<TextAsset> EnemyInfo;
	public List<TextAsset> EnemyTexts;
	public List<Sprite> EnemySprites;
}
