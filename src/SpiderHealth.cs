/*
 * A spider's health, as a public field starting at 100, with no logic of its own.
 */
using UnityEngine;

public class SpiderHealth : MonoBehaviour
{
	public int currentHealth = 100;
}
