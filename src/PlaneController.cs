/*
 * Runs an airplane that attacks the player's cell. While the player's row lies in a configured
 * zone, a wait timer counts down. When it expires, the plane takes the player's current cell as
 * its target, spawns a marker, and flies in along the row from beyond the last column. Once it is
 * over the cell it drops the bomb, then flies past column 0, parks off the field, and draws a new
 * wait time. BombController calls damage when the bomb lands, and damage hurts the player if they
 * are close to the targeted cell. Pause events save the state and stop a falling bomb.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class PlaneController : MonoBehaviour
{
    /// <summary>
    /// Hit points the player loses when caught in a bomb blast.
    /// </summary>
    private const int PLANE_DAMAGE = 1;
    public enum PlaneState
    {
        eWait,
        eMoveToNextCell,
        eMoveAway,
        eAtack,
        eKnockOut,
        ePaused
    }

    private PlayerController playerController;

    [SerializeField]
    private float speed = 1;
    [SerializeField]
    private float rotateSpeed = 2;

    [SerializeField]
    private GameObject bomb;

    [SerializeField]
    private Transform player;

    [SerializeField]
    private GameObject smoke;

    /// <summary>
    /// Zones added through addPlane; each gives a row range and timing ranges.
    /// </summary>
    private List<AirplaneOptionInfo> planes;
    private AirplaneOptionInfo currentPlane;

    private PlaneState currentState = new PlaneState();
    private PlaneState savedState = new PlaneState();

    public event System.Action OnPlaneAppear;
    /// <summary>
    /// True while the player's row lies in some zone; the wait countdown runs only then.
    /// </summary>
    private bool inZone;
    
    private float timer;

    private bool paused;

    /// <summary>
    /// Row and column of the target cell, fixed when the wait ends and used by the movement steps
    /// and by damage.
    /// </summary>
    private int row;
    private int col;
    private GameObject target;
    private float currentTime;

    private void Awake()
    {
        planes = new List<AirplaneOptionInfo>();
    }

    private void Start()
    {
        playerController = player.GetComponent<PlayerController>();
        playerController.changePlayerRow += OnPlayerPositionChanged;
        GameFacade.instance.model.pauseEvent += OnPause;	

        transform.position = new Vector3(100.0f, 100.0f, 100.0f);
    }
    private void OnPause(bool isPaused)
    {
        if (isPaused)
        {
            // Only a falling bomb is frozen; paused remembers this, so resuming turns gravity back
            // on only for that bomb.
            if (bomb.rigidbody.useGravity)
            {
                paused = true;
                bomb.rigidbody.useGravity = false;
            }
            savedState = currentState;
            currentState = PlaneState.ePaused;
        }
        else
        {
            if (paused)
            {
                paused = false;
                bomb.rigidbody.useGravity = true;
            }

            currentState = savedState;
        }
    }

    private void OnPlayerPositionChanged(int row)
    {
        if (GameFacade.instance.field.isPlane)
        {
            foreach (AirplaneOptionInfo plane in planes)
            {
                // The zone bounds are shifted down by one: begin 3 and end 5 match rows 2 to 4.
                if ((row >= plane.begin - 1) && (row <= plane.end - 1))
                {
                    inZone = true;

                    // A new zone takes over only while the plane is waiting, so a run already
                    // under way keeps its plane and timing.
                    if ((plane != currentPlane) && (currentState == PlaneState.eWait))
                    {
                        currentPlane = plane;
                        currentState = PlaneState.eWait;
                        timer = UnityEngine.Random.Range(currentPlane.firstShowBegin, currentPlane.firstShowEnd + 1);
                    }
                    // The first matching zone wins, and later entries are not checked.
                    return;
                }
            }

            // Reached only when no zone matched the row.
            inZone = false;
        }
    }

    private void Update()
    {
        switch (currentState)
        {
            case PlaneState.eMoveToNextCell:
                moveToNextCell();
                break;
            case PlaneState.eAtack:
                atack();
                break;
            case PlaneState.eMoveAway:
                moveAway();
                break;
            case PlaneState.eKnockOut:
                knockOut();
                break;
            case PlaneState.eWait:
                wait();
                break;
            case PlaneState.ePaused:
                break;
        }
    }

    private void moveToNextCell()
    {
        // plane is visible
        if (OnPlaneAppear != null)
            OnPlaneAppear();

		// This runs on every frame of the approach, so the event and the popup request repeat
		// until the attack begins.
		TutorialPopup.instance.showPopup (TutorialType.eAirplane);
		
		Vector3 destCell = GameFacade.instance.getCellTransform(row, col).position;

        // Distances are measured from the plane in the air, so its height is added to the
        // tolerance. About 5 units before the marker, the player's plane warning is cleared.
        if (Vector3.Distance(transform.position, target.transform.position) <= transform.position.y + 5.0f)
        {
            playerController.isPlane = false;
        }
        moveForward();

        // A tolerance of the plane's height plus 0.01 is met only when the plane is almost
        // directly above the cell.
        if (Vector3.Distance(transform.position, destCell) <= transform.position.y + 0.01f)
        {
            currentState = PlaneState.eAtack;
        }      
    }

    private void moveAway()
    {
        playerController.isPlane = false;
        // The exit point lies 4 units past column 0 along -x, on the side opposite the spawn.
        Vector3 destCell = GameFacade.instance.getCellTransform(row, 0).position - Vector3.right * 4;
        
        moveForward();

        if (Vector3.Distance(transform.position, destCell) <= transform.position.y + 0.01f)
        {
            // Parking far away hides the plane until the next run places it again.
            transform.position = new Vector3(100.0f, 100.0f, 100f);
            smoke.SetActive(false);
            currentState = PlaneState.eWait;

            // The next run's delay is drawn between waitTimeBegin and waitTimeEnd + 1.
            timer = UnityEngine.Random.Range(currentPlane.waitTimeBegin, currentPlane.waitTimeEnd + 1);
        }
    }

    private void atack()
    {
        // The bomb falls from the plane's current position; BombController handles the impact.
        bomb.transform.position = transform.position;
        bomb.rigidbody.useGravity = true;
        SoundController.instance.playSound("AirplaneShot", false);
        // eAtack lasts exactly one frame.
        currentState = PlaneState.eMoveAway;
    }

    private void wait()
    {
        if (!inZone)
        {
            // Outside every zone the countdown stops but is not reset.
            return;
        }

        timerCounter();
        if (timer <= 0)
        {
            playerController.isPlane = true;
            // The target is the player's cell at the moment the timer expires; later moves by the
            // player are not followed.
            row = GameFacade.instance.playerController.cell.GlobalRow;
            col = GameFacade.instance.playerController.cell.column;
            Transform trans = GameFacade.instance.getCellTransform(row, col);

            target = CellsBuilder.instance.createTarget(trans);

            float cellWidth = trans.renderer.bounds.size.x;
            // Example: col 2 with a cell width of 1.5 gives endPosX 4.5, so the plane starts 8.5
            // units to the right of the row's last cell and 3 units up.
            float endPosX = (col + 1) * cellWidth;

            transform.position = GameFacade.instance.getCellTransform(row, GameFacade.instance.field.width - 1).position + Vector3.up * 3 + Vector3.right * (4 + endPosX);

            currentState = PlaneState.eMoveToNextCell;

            SoundController.instance.playSound("Allert", false);
        }
    }

    /// <summary>
    /// Entered only through changeState. It scores the kill, removes the marker, and sends the
    /// smoking plane away; if this happens before eAtack, no bomb is dropped.
    /// </summary>
    private void knockOut()
    {
        GameFacade.instance.player.addScore(Player.ScoreType.eDestroyed, GameConstants.ScoreTypeToInt[Player.ScoreType.eDestroyed]);
        Destroy(target);
    
        smoke.SetActive(true);
        currentState = PlaneState.eMoveAway;
    }

    /// <summary>
    /// Steers the yaw toward the target and banks on z by the yaw difference, clamped to ±30
    /// degrees; both are smoothed by rotateSpeed.
    /// </summary>
    private void rotateToTarget(Vector3 target)
    {
        Vector3 targetEuler = Vector3.zero;
        float rotateZ = 0.0f;
        float rotateY = 0.0f;

        targetEuler = Quaternion.LookRotation(target - (transform.position), Vector3.up).eulerAngles;
        rotateZ = Mathf.LerpAngle(transform.eulerAngles.z, Mathf.Clamp(transform.eulerAngles.y - targetEuler.y, -30, 30), Time.smoothDeltaTime * rotateSpeed);
        rotateY = Mathf.LerpAngle(transform.eulerAngles.y, targetEuler.y, Time.smoothDeltaTime * rotateSpeed);
        transform.eulerAngles = new Vector3(0.0f, rotateY, rotateZ);
    }

    private void moveForward()
    {
        // Moves along the local forward axis at speed units per second.
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
    }
    public void changeState(PlaneState state)
    {
        currentState = state;
    }

    private void timerCounter()
    {
       timer -= Time.deltaTime;
    }

    public void addPlane(AirplaneOptionInfo plane)
    {
        planes.Add(plane);
    }
    public void damage()
    {
        Destroy(target);

        Cell cell = GameFacade.instance.playerController.cell;

        // The blast is centred on the targeted cell, not on where the bomb landed; the player is
        // caught within two rows and two columns of it, a 5×5 square.
        ParticleBuilder.instance.PlayParticle(GameFacade.instance.getCellTransform(row, col).position, "bigExplosion");
        
        // check playerPosition ... 
        if ((cell.GlobalRow <= row + 2) && (cell.GlobalRow >= row - 2) && (cell.column <= col + 2) && (cell.column >= col - 2))
        {
            GameFacade.instance.player.hit(PLANE_DAMAGE, Player.HitType.eOther);
            
            // A hit that leaves hit points plays DeadState with the flag false; a hit that empties
            // them plays FatalDeathState with it true.
            if (GameFacade.instance.player.currentHp > 0)
            {
                playerController.changeState(new DeadState(playerController), false);
            }
            else
            {
                playerController.changeState(new FatalDeathState(playerController), true);
            }
        }
        else
        {
            // A miss counts toward an achievement.
            PlayerInfo.instance.addAchievProgress(AchievementType.CgkIouXy1LAcEAIQMQ, 1);
        }
    }
    private void OnDestroy()
    {
        if (GameFacade.instance != null)
        {
            GameFacade.instance.model.pauseEvent -= OnPause;
        }
        // Start sets playerController, so the check skips unsubscribing if Start never ran.
        if (playerController != null)
        {
            playerController.changePlayerRow -= OnPlayerPositionChanged;
        }
    }
}
