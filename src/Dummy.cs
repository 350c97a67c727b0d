/*
 * A training target plays a hit effect, a floating damage number and a hit sound when player
 * bullets or charms touch it. It has no health and cannot be destroyed. Bullets are destroyed on
 * contact; charms are not.
 */
using UnityEngine;
using Assets.Scripts;

public class Dummy : MonoBehaviour {
	[Header("Stat Set")]
	[SerializeField]
	private GameObject destroyEffectObj;
	[SerializeField]
	private GameObject bulletDestroyEffectObj;

	private bool isShooting;

	void OnTriggerEnter2D(Collider2D _col) {
		if (_col.CompareTag("Bullet")) {
			Bullet bullet = _col.GetComponent<Bullet>();

			if (bullet.GetTeam() != Team.Enemy) {
				// Turning the effect off and on again restarts it at the hit position, even while
				// it is still playing.
				bulletDestroyEffectObj.SetActive(false);
				bulletDestroyEffectObj.transform.position = bullet.transform.position;
				bulletDestroyEffectObj.SetActive(true);
				CombatTextManager.instance.Show(bullet.GetPower().ToString(), bullet.transform.position, new Color(), 32, true, new Vector3(), 1f);
				Damage(bullet.GetPower());
				bullet.DestroySelf();
			}
		}
		else if (_col.CompareTag("Charm")) {
			Bullet charm = _col.GetComponent<Bullet>();

			if (charm.GetTeam() != Team.Enemy) {
				bulletDestroyEffectObj.SetActive(false);
				bulletDestroyEffectObj.transform.position = charm.transform.position;
				bulletDestroyEffectObj.SetActive(true);
				CombatTextManager.instance.Show(charm.GetPower().ToString(), charm.transform.position, new Color(), 32, true, new Vector3(), 1f);
				Damage(charm.GetPower());
			}
		}
	}

	void OnEnable() {
		if (destroyEffectObj != null) {
			destroyEffectObj.transform.position = transform.position;
			destroyEffectObj.transform.parent = transform;
			destroyEffectObj.SetActive(false);
		}
	}

	/// <summary>
	/// The amount is ignored and only the sound plays, so repeated hits never change anything.
	/// </summary>
	public void Damage(int _damage = 1) {
		SoundManager.instance.PlayDemaged();
	}
}
