/*
 * Controls one cave door: it shows or hides the sprite and collider together, and reports a point
 * one unit into the room from the door.
 */
using UnityEngine;

public class DoorUI : MonoBehaviour
{
    public GameObject myDoor;
    public Collider2D myCollider;
    public CaveDirection direction;

    private SpriteRenderer mySprite;

    private void Awake()
    {
        // Cached in Awake, so loadDoor works even before Start has run.
        mySprite = myDoor.GetComponent<SpriteRenderer>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void setUpdate(bool isEnabled)
    {
        enabled = isEnabled;
    }

    /* Shows or hides the door sprite based on WillShow */
    public void loadDoor(bool willShow)
    {
        mySprite.enabled = willShow;
        // The collider is toggled with the sprite, so a hidden door registers no collisions.
        myCollider.enabled = willShow;
    }

    public Vector3 getFrontCoordinates()
    {
        float frontOffset = 1f;
        float doorX = myDoor.transform.position.x;
        float doorY = myDoor.transform.position.y;

        // East-side doors step left, west-side doors step right, N steps down and S steps up; e.g.
        // an NE door at x=5 gives x=4 with y unchanged.
        if (direction == CaveDirection.NE
            || direction == CaveDirection.SE)
        {
            doorX -= frontOffset;
        }
        else if (direction == CaveDirection.NW
            || direction == CaveDirection.SW)
        {
            doorX += frontOffset;
        }
        if (direction == CaveDirection.N)
        {
            doorY -= frontOffset;
        }
        else if (direction == CaveDirection.S)
        {
            doorY += frontOffset;
        }
        return new Vector3(doorX, doorY, 0f);
    }

    public CaveDirection getDirection()
    {
        return direction;
    }
}
