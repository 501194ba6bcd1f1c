using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's health, shown on the HUD's health slider.
/// </summary>
public class DinasourHealth : MonoBehaviour
{
	public int startingHealth = 100;
	public int currentHealth;
	public Slider healthSlider;

	void Awake () {
		SetCurrentHealthByAidPack (startingHealth);
	}

	public void TakeDamage (int amount){
		SetCurrentHealthByAidPack (currentHealth - amount);
	}

	public void SetCurrentHealthByAidPack (int health){
		currentHealth = health;
		healthSlider.value = currentHealth;
	}
}
