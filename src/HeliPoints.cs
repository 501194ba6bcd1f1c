/*
 * Holds the scene points a spawner passes to each helicopter and its spider manager.
 */
using UnityEngine;

public class HeliPoints : MonoBehaviour
{
	public Transform destinationPoint;
	public Transform hEnd;
	public Transform hStart;
	public Transform[] attackPoints;
}
