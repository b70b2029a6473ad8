using UnityEngine;

public class WeaponController : MonoBehaviour {

	public bool canFire;
	public float fireInterval = 0.5f;
	public int shots;
	float nextShotTime;

	void Update(){
		// One shot every fireInterval seconds of game time while canFire is true.
		if (canFire && Time.time >= nextShotTime) {
			shots++;
			nextShotTime = Time.time + fireInterval;
			Debug.Log("car gun shot " + shots);
		}
	}
}
