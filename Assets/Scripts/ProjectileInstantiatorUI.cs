using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shoots copies of the projectile prefab and destroys those still flying when asked.
/// </summary>
public class ProjectileInstantiatorUI : MonoBehaviour
{
    public GameObject myProjectilePrefab;

    private List<GameObject> myProjectiles = new List<GameObject>();

    /* Instantiates a projectile at radius along the direction from position and sets it moving
     * along the direction at speed */
    public void shootProjectile(Vector2 direction, Vector2 position, float radius, float speed)
    {
        direction.Normalize(); //make magnitude of vector 1
        GameObject projectile = Instantiate(myProjectilePrefab, position + direction * radius, transform.rotation);
        projectile.GetComponent<Rigidbody2D>().velocity = direction * speed;
        myProjectiles.Add(projectile);
    }

    /* Destroys the projectiles that have not been destroyed already */
    public void destroyAllProjectiles()
    {
        foreach (GameObject projectile in myProjectiles)
        {
            // A projectile destroyed by a hit compares equal to null.
            if (projectile != null)
            {
                Destroy(projectile);
            }
        }
        myProjectiles.Clear();
    }
}
