/*
 * Manages one character that holds, aims and throws a ball. CreateBall or a trigger catch gives
 * the character a ball object, and InitBall puts it in the hand and registers the character with
 * the ball's launcher. Update then pins the ball to the spawn point plus a stored offset while it
 * is held, and re-places it when the sprite's flip changes. The launcher's trajectory callbacks
 * release the ball. A second character can take the ball from the first with OnTriggerEnter and
 * give it back with ReturnBall, and both go through the shared DPGame character references.
 */
using System;
using UnityEngine;

[Serializable]
public class DudeCharacterController : MonoBehaviour
{
    /// <summary>
    /// Multiplies the trajectory arrow's x and y scale in CreateBall; the default of 1 leaves the
    /// prefab's value unchanged.
    /// </summary>
    public float arrowScaleMult;
    /// <summary>
    /// Multiplies the launcher's maxImpulsePower in CreateBall, so 1.5 turns a prefab value of 10
    /// into 15.
    /// </summary>
    public float ballPowerMult;
    /// <summary>
    /// Only a character with this set can catch a ball in OnTriggerEnter or hand one back in
    /// ReturnBall.
    /// </summary>
    public bool isSecond;
    /// <summary>
    /// Last flipX value that Update acted on; a mismatch makes Update re-place the ball.
    /// </summary>
    public bool isFlipped;

    private SpriteSheetMapAnimation scrSpriteAnim;
    private GameObject goBall;
    private Transform xfHand;
    private Vector3 ballPos;
    private Vector3 ballPosFlip;
    /// <summary>
    /// Set by InitBall and OnTriggerEnter so that the next Update re-places the ball and recaptures
    /// ballPosOffset.
    /// </summary>
    private bool bResetPositionNextFrame;
    /// <summary>
    /// While true, and outside VCR playback, Update pins the ball to the spawn point each frame.
    /// </summary>
    private bool bHoldingBall;

    private SpawnPoint spawnPoint;
    /// <summary>
    /// Ball position relative to the spawn point, captured in Update right after the ball is placed
    /// in the hand.
    /// </summary>
    private Vector3 ballPosOffset;

    public DudeCharacterController()
    {
        arrowScaleMult = 1f;
        ballPowerMult = 1f;
    }


    // Use this for initialization
    public virtual void Start()
    {
        // CreateBall may run before Start and play Idle_Throw, so the standing idle is only played
        // when no ball exists yet.
        if (!goBall)
        {
            if (!scrSpriteAnim)
                scrSpriteAnim = gameObject.GetComponent(typeof(SpriteSheetMapAnimation)) as SpriteSheetMapAnimation;
            scrSpriteAnim.PlayAnimationByName("Idle_Stand");
        }
    }

    public virtual void OnDestroy()
    {
        if (goBall)
        {
            goBall.name = "Destroyed";
            // Destroy only takes effect at the end of the frame, so deactivating hides the ball at
            // once.
            goBall.active = false;
            UnityEngine.Object.Destroy(goBall);
            goBall = null;
        }
    }

    public virtual void CreateBall(string ballPrefabName)
    {
        // The prefab is looked up under a GamePrefabs folder in Resources, using the name passed
        // in.
        GameObject ballPrefab = UnityEngine.Resources.Load("GamePrefabs/" + ballPrefabName, typeof(GameObject)) as GameObject;
        this.goBall = UnityEngine.Object.Instantiate(ballPrefab) as GameObject;
        this.goBall.name = "BasketBall";
        RubberBandLaunch launcher = this.goBall.GetComponent(
            typeof(RubberBandLaunch)) as RubberBandLaunch;
        VisualTrajectoryArrow trajectoryArrow = this.goBall.GetComponent(
            typeof(VisualTrajectoryArrow)) as VisualTrajectoryArrow;
        if (launcher)
            launcher.maxImpulsePower *= ballPowerMult;
        if (trajectoryArrow)
        {
            trajectoryArrow.arrowScale.y *= arrowScaleMult;
            trajectoryArrow.arrowScale.x *= arrowScaleMult;
        }
        // The ball must exist and be scaled before InitBall, which reads its launcher and
        // positions it.
        this.InitBall();
    }

    public virtual void InitBall()
    {
        if (!scrSpriteAnim)
            scrSpriteAnim = gameObject.GetComponent(typeof(SpriteSheetMapAnimation)) as SpriteSheetMapAnimation;
        scrSpriteAnim.PlayAnimationByName("Idle_Throw");
        // The ball is placed before its position is recorded as the launcher's first spawn point
        // below.
        this.PlaceBallInHand();

        RubberBandLaunch launcher = this.goBall.GetComponent(typeof(RubberBandLaunch)) as RubberBandLaunch;
        launcher.AddTarget(this.gameObject);
        launcher.spawnPoints[0] = this.goBall.transform.position;

        this.bHoldingBall = true;
        this.bResetPositionNextFrame = true;
    }

    public virtual void PlaceBallInHand()
    {
        this.xfHand = this.transform.Find("BallHand");
        Vector3 localPosition = this.xfHand.localPosition;
        // Converts the hand's local offset to world space and flattens it to z 0, so a hand at
        // local (0.5, 1) on a character at (2, 0) with scale 1 gives (2.5, 1, 0).
        this.ballPos = this.gameObject.transform.TransformPoint(localPosition);
        this.ballPos.z = 0;
        localPosition.x = -localPosition.x;
        this.ballPosFlip = this.gameObject.transform.TransformPoint(localPosition);
        this.ballPosFlip.z = 0;
        // A flip mirrors the x scale, so ballPos already follows it; ballPosFlip is stored but never used.
        this.UpdateFlipBallPos();
        this.goBall.transform.rotation = this.xfHand.rotation;

        // Moves the character to z 1 while the ball sits at z 0.
        Vector3 position = this.transform.position;
        position.z = 1f;
        this.transform.position = position;
        MovementRotation movementRotation =
            this.goBall.GetComponentInChildren(typeof(MovementRotation)) as MovementRotation;
        movementRotation.ResetLastX();
    }

    public virtual GameObject GetBallObject()
    {
        return this.goBall;
    }

    public virtual void ResetSimulation()
    {
        if (goBall)
        {
            this.bHoldingBall = true;
            scrSpriteAnim.PlayAnimationByName("Idle_Throw");
            this.UpdateFlipBallPos();
        }
    }

    public virtual void UpdateFlipBallPos()
    {
        if (goBall)
            this.goBall.transform.position = this.ballPos;
    }

    public virtual void OnTrajectoryStart(Vector2 v2Traj)
    {
        this.UpdateFlipBallPos();
    }

    public virtual void OnTrajectoryUpdate(Vector2 v2Traj)
    {
    }

    public virtual void OnTrajectoryEnd()
    {
        if (goBall)
            scrSpriteAnim.PlayAnimationByName("Throw");
        this.bHoldingBall = false;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (goBall)
            return;
        if (!isSecond)
            return;
        if (other.gameObject.GetComponent("Basketball") == null)
            return;
        if (!ScoreKeeper.shotInProgress)
            return;
        // isSecond is already known to be true here, so this resolves to DPGame.scrCharacter, the
        // first character, which loses its ball.
        DudeCharacterController otherCharacter = !this.isSecond ? DPGame.scrCharacter2 : DPGame.scrCharacter;
        otherCharacter.goBall = null;
        this.goBall = other.gameObject;
        (this.goBall.GetComponent(typeof(RubberBandLaunch)) as RubberBandLaunch).ResetSimulation(0);
        ScoreKeeper.ResetShotForTwin();
        this.InitBall();
        this.ResetSimulation();
        // Flags Update to recompute the offset on the next frame, after the caught ball has been
        // placed.
        this.bResetPositionNextFrame = true;
        this.UpdateFlipBallPos();
    }

    public virtual void Update()
    {
        if (isFlipped != scrSpriteAnim.flipX && goBall)
        {
            isFlipped = scrSpriteAnim.flipX;
            PlaceBallInHand();
            UpdateFlipBallPos();
        }

        // Pinning is skipped during VCR playback so that the recorded positions are not
        // overwritten.
        if (bHoldingBall && !VCRManager.IsPlaybackMode())
            goBall.transform.position = spawnPoint.transform.position + ballPosOffset;

        if (bResetPositionNextFrame)
        {
            this.PlaceBallInHand();
            // The offset is taken after PlaceBallInHand, so later frames keep the hand position
            // relative to a moving spawn point.
            this.ballPosOffset = goBall.transform.position - spawnPoint.transform.position;
            this.UpdateFlipBallPos();
            this.bResetPositionNextFrame = false;
        }
    }

    public virtual void ReturnBall()
    {
        if (isSecond && goBall != null)
        {
            // The first character takes the ball object itself and re-initialises it into its own
            // hand.
            DPGame.scrCharacter.goBall = goBall;
            goBall = null;
            DPGame.scrCharacter.InitBall();
        }
    }

    /// <summary>
    /// Runs before Start, so it fetches the animation itself; Update then reads the facing
    /// through flipX. A direction along +x is the flipped facing.
    /// </summary>
    public virtual void SetFlip(Vector2 direction)
    {
        if (!scrSpriteAnim)
            scrSpriteAnim = gameObject.GetComponent(typeof(SpriteSheetMapAnimation)) as SpriteSheetMapAnimation;
        scrSpriteAnim.flipX = direction.x > 0;
    }

    public virtual void SetSpawnPoint(SpawnPoint newSpawnPoint)
    {
        spawnPoint = newSpawnPoint;
        // Hands the spawn point's object to the animation as well; Update needs spawnPoint set
        // before the ball is held.
        scrSpriteAnim.attachedGameObject = newSpawnPoint.gameObject;
    }
}
