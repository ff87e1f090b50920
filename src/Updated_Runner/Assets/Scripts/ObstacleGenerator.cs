/*
 * Spawns one randomly chosen obstacle prefab at each spawn point's position and rotation, and
 * parents each spawned obstacle under this object.
 */
using UnityEngine;

public class ObstacleGenerator : MonoBehaviour
{
    public GameObject[] obstacles;
    public Transform[] obstaclePoints;

    private void Start()
    {
        foreach (Transform obstaclePoint in obstaclePoints)
        {
            // The integer Range excludes its maximum, so rand covers every valid index of
            // obstacles.
            int rand = Random.Range(0, obstacles.Length);
            GameObject newObstacle = Instantiate(obstacles[rand], obstaclePoint.position, obstaclePoint.rotation);
            newObstacle.transform.parent = this.transform;
        }
    }
}
