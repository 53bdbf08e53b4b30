/*
 * Flies a grenade in a ballistic arc from a launch point to a grid cell, explodes it on its first
 * contact with a cell, and then lets that cell react. launch sets the Rigidbody velocity from a
 * raised aim direction and a speed derived from the distance. Game pause events freeze the body by
 * making it kinematic and keep its velocity so it can be restored. hit is virtual, so subclasses
 * can change what an impact does.
 */
using UnityEngine;

public class GrenadeController : MonoBehaviour
{
    /// <summary>
    /// Launch elevation in degrees, used by throwDirection.
    /// </summary>
    private const float angle = 45;

    protected Cell cell;

	private bool paused = false;
	/// <summary>
	/// Holds the setting for one pause at a time.
	/// </summary>
	private bool savedState = false;
	public bool isHit = false;

    private Vector3 savedVelocity = Vector3.zero;

    private void Start()
    {
        isHit = false;
		GameFacade.instance.model.pauseEvent += OnPause;	
	}

    private void OnPause(bool isPaused)
    {
        // Only a moving, non-kinematic body is frozen; paused records that this call froze it, so
        // unpausing restores only a body it froze itself.
        if (isPaused)
        {
            if (!rigidbody.isKinematic)
            {
                paused = true;
                savedVelocity = rigidbody.velocity;
                rigidbody.isKinematic = true;
            }
        }
        else
        {
            if (paused)
            {
                paused = false;
                rigidbody.isKinematic = false;
                rigidbody.velocity = savedVelocity;
            }
        }
    }

    public void launch(Vector3 posFrom, Cell cell)
    {
        this.cell = cell;
        // The target point is the scene transform of the cell's global row and column.
        Vector3 posWhere = GameFacade.instance.getCellTransform(cell.GlobalRow, cell.column).position;

        rigidbody.isKinematic = false;
        // Velocity is the unit aim direction times the computed speed, cut to 90 percent.
        rigidbody.velocity = throwDirection(posFrom, posWhere) * neededSpeed(posFrom, posWhere) * 0.9f;
    }
    private Vector3 directionToTarget(Vector3 posFrom, Vector3 posWhere)
    {
        return Vector3.Normalize(posWhere - posFrom);
    }

    private Vector3 throwDirection(Vector3 posFrom, Vector3 posWhere)
    {
        // This raises the aim point above the target by distance times tan 45°, that is, by the
        // full distance: for a target 6 units away the aim point sits 6 units above it.
        float yDirection = distanceToTarget(posFrom, posWhere) * Mathf.Tan(Mathf.Deg2Rad * angle);
        float xDirection = posWhere.x;
        float zDirection = posWhere.z;

        return Vector3.Normalize(new Vector3(xDirection, posWhere.y + yDirection, zDirection) - posFrom);
    }

    private float distanceToTarget(Vector3 posFrom, Vector3 posWhere)
    {
        return Vector3.Distance(posFrom, posWhere);
    }

    private float neededSpeed(Vector3 posFrom, Vector3 posWhere)
    {
        // Sin 90° is 1, so this comes to sqrt(distance × 9.8). A distance of 10 gives about 9.9,
        // and launch scales that by 0.9 to about 8.9.
        return Mathf.Sqrt((distanceToTarget(posFrom, posWhere) * 9.8f) / Mathf.Sin(Mathf.Deg2Rad * 90));
    }

    private void OnTriggerEnter(Collider other)
    {
        // isHit stops a second explosion if the grenade touches another cell before it is removed.
        if (other.transform.tag == "cell" && !isHit)
        {
            isHit = true;
            SoundController.instance.playSound("GrenadeExplosion", false);
            hit();
        }
    }

    public virtual void hit()
    {
        // Unity waits until the end of the frame to destroy the object, so the lines below still
        // run.
        Destroy(gameObject);

        if (cell is MineCell)
        {
            PlayerInfo.instance.addAchievProgress(AchievementType.CgkIouXy1LAcEAIQJQ, 1);
        }
        // The target cell's own reaction runs after the achievement check.
        cell.Interact();
    }
    private void OnDestroy()
    {
        if (GameFacade.instance != null)
        {
            GameFacade.instance.model.pauseEvent -= OnPause;
        }
    }
}
