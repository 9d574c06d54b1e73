using UnityEngine;

public class ProjectileUI : MonoBehaviour
{
    public GameObject myProjectile;
    public Animator myAnimator;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any collider not carrying one of these six tags ends the shot, including untagged ones.
        if (collision.tag != "Player" && collision.tag != "TmTrigger" && collision.tag != "Door" 
            && collision.tag != "RoomCoin" && collision.tag != "Wumpus" && collision.tag != "Projectile")
        {
            destroyProjectile();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Same tag list as OnTriggerEnter2D, so keep the two in step.
        if (collision.tag != "Player" && collision.tag != "TmTrigger" && collision.tag != "Door" 
            && collision.tag != "RoomCoin" && collision.tag != "Wumpus" && collision.tag != "Projectile")
        {
            destroyProjectile();
        }
    }

    //used by both play and Wall to destroy projectiles when a collision has happened with whatever they have hit
    public void destroyProjectile()
    {
        Destroy(myProjectile);
    }
}
