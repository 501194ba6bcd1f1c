using UnityEngine;

/// <summary>
/// Lets a spider down from where it was placed to the end of the helicopter's rope, then on to its
/// attack point.
/// </summary>
public class SpiderController : MonoBehaviour
{
	public float speed = 30f;

	Transform hEnd;
	Transform attackPoint;
	Transform target;

	public void SethPoints (Transform hEndPoint, Transform attackPointValue){
		hEnd = hEndPoint;
		attackPoint = attackPointValue;
	}

	public void GoDown (){
		target = hEnd;
	}

	void Update () {
		if (Time.timeScale == 0 || target == null)
			return;

		transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);
		if ((transform.position - target.position).sqrMagnitude < 0.01f) {
			target = (target == hEnd) ? attackPoint : null;
		}
	}
}
