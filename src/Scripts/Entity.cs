/*
 * Subtracts damage from health and calls Die at zero or below unless already dead.
 */
using UnityEngine;

public class Entity : MonoBehaviour {
	public int health = 10;
	public bool dead;

	public virtual void Die() {
		dead = true;
	}

	public void TakeDamage(int damage) {
		health -= damage;
		if (health <= 0 && !dead) {
			Die();
		}
	}
}
