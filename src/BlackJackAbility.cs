/*
 * Spawns a bullet from the owning slime toward the opponent's side when its ability is used. Start
 * caches the side and Update caches the position each frame. Each UseAbility call loads the bullet
 * prefab from Resources and launches it at (±20, 10), one unit further along z.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackJackAbility : SpecialAbility {

	Vector3 slimePosition;
	bool slimeIsLeftSide;
	// Use this for initialization
	void Start () {
		slimeIsLeftSide = this.gameObject.GetComponent<BasicSlime> ().isLeftSide;
	}
	
	// Update is called once per frame
	void Update () {
		slimePosition = this.gameObject.transform.position;
	}

	public override void UseAbility ()
	{

		GameObject bullet = Instantiate (Resources.Load ("CharacterAbilityPrefabs/Blackjack/BlackJackBullet") as GameObject);
		bullet.transform.position = new Vector3 (slimePosition.x, slimePosition.y, slimePosition.z + 1);
		if (slimeIsLeftSide) {
			bullet.GetComponent<Rigidbody2D> ().velocity = new Vector3 (20, 10, 0);
		} else {
			bullet.GetComponent<Rigidbody2D> ().velocity = new Vector3 (-20, 10, 0);
		}
	}
}
