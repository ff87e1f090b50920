/*
 * Sets up a trigger pickup that deletes itself at start one time in five. When the player enters
 * it, it plays a sound, adds one boost, adds scoreValue to the score and destroys itself.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
public class Pickup : MonoBehaviour
{
    public int scoreValue = 1;

    private void Start()
    {
        GetComponent<BoxCollider>().isTrigger = true;
        GetComponent<Rigidbody>().isKinematic = true;
        // Values 0 to 199 out of 0 to 999 delete it, which is 200 of 1000 outcomes, or 20%.
        int rand = Random.Range(0, 1000);
        if (rand < 200)
        {
            Destroy(this.gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<PlayerController>())
        {
            FindObjectOfType<SoundMaker>().PlaySound(0);
            other.GetComponent<PlayerController>().curBoost++;
            Score.Earn(scoreValue);
            Destroy(this.gameObject);
        }
    }
}
