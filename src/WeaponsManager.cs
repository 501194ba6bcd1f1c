using UnityEngine;

/// <summary>
/// Keeps how many uses the player's weapons have left.
/// </summary>
public class WeaponsManager : MonoBehaviour
{
	public int maxRights = 3;
	public int rights;

	void Awake () {
		ResetRights ();
	}

	public void ResetRights (){
		rights = maxRights;
	}
}
