/*
 * Eases the camera toward the player on each physics step, keeping the camera's own z. Normally it
 * aims at the player plus xOffset and yOffset; while the player's goingUp is set, it drops the x
 * offset and aims three units higher.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public PlayerController player;
    public bool isFollowing;
    public float xOffset;
    public float yOffset;

    private void Start()
    {
        player = FindObjectOfType<PlayerController>();
        isFollowing = true;
    }

    void FixedUpdate()
    {
        if(player && isFollowing && !player.goingUp)
        {
            // The lerp factor grows with the player's moveSpeed, so a faster player is followed
            // more tightly. With deltaTime 0.02 and moveSpeed 10, the camera closes 20% of the
            // remaining gap each step.
            transform.position = Vector3.Lerp(transform.position, new Vector3(player.transform.position.x + xOffset, player.transform.position.y + yOffset, transform.position.z), Time.deltaTime * player.moveSpeed);
        }

        else if (player && isFollowing && player.goingUp)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(player.transform.position.x, player.transform.position.y + yOffset + 3, transform.position.z), Time.deltaTime * player.moveSpeed);
        }
    }
}
