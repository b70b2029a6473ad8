using UnityEngine;

public class HeroCtrl : MonoBehaviour {

	// Each action is on while its button is held.
	public bool touching, jumping, punching, kicking;
	public bool switchingGun, hasGun;
	public bool onMap;

	public void TouchPressedDown(){ touching = true; }
	public void TouchPressedUp(){ touching = false; }
	public void JumpPressedDown(){ jumping = true; }
	public void JumpPressedUp(){ jumping = false; }
	public void PunchPressedDown(){ punching = true; }
	public void PunchPressedUp(){ punching = false; }
	public void kickPressedDown(){ kicking = true; }
	public void kickPressedUp(){ kicking = false; }

	public void selectGunPressedDown(){
		switchingGun = true;
	}

	// The switch ends by toggling between fists and gun.
	public void selectGunPressedUp(){
		switchingGun = false;
		hasGun = !hasGun;
	}

	void OnMap(){
		onMap = true;
	}

	void OffMap(){
		onMap = false;
	}
}
