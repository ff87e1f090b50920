/*
 * Die destroys the whole root hierarchy this object sits under, not only itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimEvents : MonoBehaviour
{
    private void Die()
    {
        Destroy(transform.root.gameObject);
    }
}
