/*
 * Turns an obstacle into a solid kinematic body. If the player hits it while boosting, or while
 * attacking a breakable obstacle, every rigidbody under the obstacle's parent turns dynamic, gets
 * a push along +x and is destroyed half a second later. Otherwise an unbroken obstacle deals 10
 * damage to the player.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
public class Obstacle : MonoBehaviour
{
    public bool breakable;
    public bool broken;

    private void Start()
    {
        GetComponent<Collider>().isTrigger = false;
        GetComponent<Rigidbody>().isKinematic = true;
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.collider.GetComponent<PlayerController>())
        {
            // Boosting is static and skips the breakable check, so a boost breaks any obstacle.
            if ((other.collider.GetComponent<PlayerController>().attacking && breakable) || PlayerController.boosting)
            {
                foreach (Rigidbody rb in transform.parent.GetComponentsInChildren<Rigidbody>())
                {
                    rb.isKinematic = false;
                    rb.AddForce(Vector3.right * 6);
                    rb.GetComponent<Obstacle>().Invoke("End", 0.5f);
                    rb.GetComponent<Obstacle>().broken = true;
                    // The sound plays once for each piece.
                    FindObjectOfType<SoundMaker>().PlaySound(2);
                }
            }
            else if (!broken)
            {
                other.collider.GetComponent<PlayerController>().TakeDamage(10);
            }
        }
    }

    private void End()
    {
        Destroy(this.gameObject);
    }
}
