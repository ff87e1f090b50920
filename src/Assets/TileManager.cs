/*
 * Builds an endless path of floor and wall tiles ahead of the player and shows a score panel once
 * the player is gone. Each frame the manager moves to the player's position and SpawnTiles adds at
 * most one tile. The kind of tile is read from its name ("Floor" or "Wall"). rightLevel and
 * groundLevel hold the x and y for the next tile, and the oldest tile is removed when it falls far
 * enough behind.
 */
using UnityEngine;
using System.Collections.Generic; // this allows us to use lists.
using UnityEngine.SceneManagement;
public class TileManager : MonoBehaviour {

	public PlayerController player;

	public GameObject[] groundTiles;
	public GameObject[] wallTiles;
	public int nextTile;
	private bool groundWall;

	public List<GameObject> spawnedTiles;
	/// <summary>
	/// Steps by 40 each time the path moves one column right.
	/// </summary>
	public float rightLevel=40;
	/// <summary>
	/// Rises by 39 after each wall tile, so the next piece sits on top of it.
	/// </summary>
	public float groundLevel;

    public GUISkin skin;

	void Awake () {
		player = FindObjectOfType<PlayerController>();
	}
	void Update () {
		if (player) {
			transform.position = player.transform.position;
		}
		SpawnTiles ();
	}
    void OnGUI()
    {
        GUI.skin = skin;
        // A missing player means the run has ended, so the results panel and Retry button are
        // drawn.
        if (!player)
        {
            GUI.Box(new Rect(Screen.width / 2 -Screen.width/4, Screen.height/15,Screen.width/2,Screen.height-Screen.height/15*2), "");
            // Heights come from the width divided by fixed ratios, so each image keeps its shape
            // at any screen size.
            GUI.Box(new Rect(Screen.width / 2 - Screen.width / 8, Screen.height / 8,Screen.width/4,Screen.width/4/3.1085272f), "", "Score");
            GUI.Box(new Rect(Screen.width / 2 - Screen.width / 8, Screen.height / 8 + Screen.width / 4 / 3.1085272f, Screen.width / 4, Screen.height / 10), "" + Score.score);
            GUI.Box(new Rect(Screen.width / 2 - Screen.width / 5, Screen.height / 3.5f + Screen.height/8, Screen.width /2.5f, Screen.width / 2.5f/5.387597f), "","BestScore");
            GUI.Box(new Rect(Screen.width / 2 - Screen.width / 8, Screen.height / 3.5f + Screen.height / 8 + Screen.width / 2.5f / 5.387597f, Screen.width / 4, Screen.height / 10), "" + PlayerPrefs.GetInt("BestScore"));
            if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 8, Screen.height / 3.5f + Screen.height / 8 + Screen.width / 2.5f/5.387597f +Screen.height/6, Screen.width / 4, Screen.width/4/2.6511629f), "","Retry"))
            {
                // Expects a Highscores object in the scene, then submits the stored name and best
                // score before reloading scene 0.
                FindObjectOfType<Highscores>().AddNewHighScore(PlayerPrefs.GetString("Name"), PlayerPrefs.GetInt("BestScore"));
                SceneManager.LoadScene(0);
            }
           
        }
    }
	/// <summary>
	/// Expects at least two tiles in spawnedTiles, since it reads the last and the second-to-last.
	/// </summary>
	void SpawnTiles(){ // this is a custom function defined by us, not native.
		if (spawnedTiles [0].transform.position.x < transform.position.x) {
			GameObject tile = null;
			if (spawnedTiles [spawnedTiles.Count - 1].name.Contains ("Floor")) {
				if (transform.position.x > spawnedTiles [spawnedTiles.Count - 2].transform.position.x) {
					nextTile = Random.Range (0, groundTiles.Length);
					if (!groundTiles [nextTile].name.Contains ("Wall")) {
						// Moves right only when the last floor fills the current slot, for example
						// a floor at 40 with rightLevel 40 puts the next tile at 80.
						if (rightLevel == spawnedTiles [spawnedTiles.Count - 1].transform.position.x) {
							rightLevel += 40;
						}
					}
					tile = Instantiate(groundTiles [nextTile], new Vector3 (rightLevel, groundLevel, 0), Quaternion.identity);
					spawnedTiles.Add (tile);
					if (groundTiles [nextTile].name.Contains ("Wall")) {
						groundLevel += 39;
					}
				}
			}
			// The null check keeps a wall just added above from also triggering this branch in the
			// same frame.
			if (tile == null && spawnedTiles [spawnedTiles.Count - 1].name.Contains ("Wall")) {
				if (transform.position.y > spawnedTiles [spawnedTiles.Count - 2].transform.position.y) {
					nextTile = Random.Range (0, wallTiles.Length);
					if(wallTiles[nextTile].name.Contains("Floor")){
						rightLevel += 40;
					}
					tile = Instantiate(wallTiles [nextTile], new Vector3 (rightLevel, groundLevel, 0), Quaternion.identity);
					spawnedTiles.Add (tile);

					if(spawnedTiles[spawnedTiles.Count-1].name.Contains("Wall")){
						groundLevel+=39;
					}
				}
			}
			// Drops one tile per frame once the oldest is more than 60 units behind on x or below
			// on y.
			if (transform.position.x - spawnedTiles [0].transform.position.x > 60 || transform.position.y - spawnedTiles [0].transform.position.y > 60) {
				Destroy (spawnedTiles [0]);
				spawnedTiles.RemoveAt (0);
			}

		}
	}


}
