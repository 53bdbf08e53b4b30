/*
 * Drives the camera through a death sequence when the player controller reports a death or a fatal
 * death. Start subscribes to both events and caches the main camera and its SwipeAndPinchZoom,
 * which the coroutines then use. Each sequence pauses swipe and zoom input, slides the camera
 * toward the AnimationHandler's position, parents it to a helper object at the player's position
 * and spins that helper. The ordinary sequence starts at most once per two seconds and restores
 * the camera's rotation, parent and input at its end. The fatal one keeps spinning until its
 * coroutine is stopped.
 */
using System;
using System.Collections;
using UnityEngine;

public class AnimationBehaviour : MonoBehaviour
{
    [SerializeField] private AnimationHandler _animationHandler;
    private const float TimeBetweenAnimations = 2f;
    /// <summary>
    /// Starts at zero, so a death in the first two seconds of play does not start the sequence.
    /// </summary>
    private float _timeOfLastAnimation = 0;

    private Camera mainCamera;
    private SwipeAndPinchZoom swipeAndPinchZoom;
    // The fly-round's helper and the camera's parent before it, kept so a restart can undo them.
    private GameObject dummy;
    private Transform currParent;

    void Start()
    {
        GameFacade.instance.playerController.OnStateChangedToDeath += StartDeathAnimaton;
        GameFacade.instance.playerController.OnStateChangedToFatalDeath += StartFatalDeathAnimation;
        mainCamera = Camera.mainCamera;
        swipeAndPinchZoom = mainCamera.GetComponent<SwipeAndPinchZoom>();
    }

    void Update()
    {

    }

    /// <summary>
    /// True only when strictly more than two seconds have passed since the last start; for example,
    /// a start at 10.0 and a death at 11.5 give 1.5, so false.
    /// </summary>
    private bool CheckIfAnimationCanBePlayed()
    {
        float ellapsedTime = Time.time - _timeOfLastAnimation;
        if (ellapsedTime > TimeBetweenAnimations)
        {
            return true;
        }
        return false;
    }

    public void StartDeathAnimaton()
    {
        if (_animationHandler == null)
        {
            throw new Exception("AnimationBehaviour, _animationHandler == null");
        }
        GameFacade.instance.playerController.transform.eulerAngles = Vector3.zero;
        if (CheckIfAnimationCanBePlayed())
        {
            // A string-based stop only ends coroutines started by name, which is why the sequence
            // below is started with the string form.
            StopCoroutine("AnimatePlayerDeath");
            // A sequence cut off mid-spin leaves the camera parented to the helper; this puts it
            // back before the helper is destroyed.
            if (dummy != null)
            {
                mainCamera.transform.parent = currParent;
                Destroy(dummy);
            }
            ResetMainCamera();
            StartCoroutine("AnimatePlayerDeath");

        }
    }

    public void StartFatalDeathAnimation()
    {
        StopAllCoroutines();
        if (_animationHandler == null)
        {
            throw new Exception("AnimationBehaviour, _animationHandler == null");
        }
        GameFacade.instance.playerController.transform.eulerAngles = Vector3.zero;
        StartCoroutine(AnimatePlayerFatalDeath());
    }

    private IEnumerator AnimatePlayerExplosion()
    {
        mainCamera = Camera.mainCamera;
        if (mainCamera == null)
        {
            throw new Exception("There is no main camera");
        }
        swipeAndPinchZoom = mainCamera.GetComponent<SwipeAndPinchZoom>();
        swipeAndPinchZoom.PauseUpdate = true;
        Vector3 start = mainCamera.transform.position;
        Vector3 end = _animationHandler.transform.position;
        Debug.Log(string.Format("Trying to animate, start:{0}, end:{1}", start.ToString(), end.ToString()));
        float time = 0.1f;
        float t = 0;
        while (t < 1)
        {
            yield return null;
            t += (Time.deltaTime / time);
            mainCamera.transform.position = Vector3.Lerp(start, end, t);
        }
        Debug.Log("StartAnimation");
        _animationHandler.gameObject.SetActive(true);
        _animationHandler.AnimationEnded += AnimationHandlerOnAnimationEnded;
    }

    private IEnumerator AnimatePlayerDeath()
    {
        // Runs in the first step of StartCoroutine, so the two-second throttle counts from the
        // call itself.
        _timeOfLastAnimation = Time.time;
        GameFacade.instance.field.createBonusIcons(GameFacade.instance.playerController.cell, true);
       
        if (mainCamera == null)
        {
            throw new Exception("There is no main camera");
        }
        swipeAndPinchZoom.PauseUpdate = true;
        Vector3 targetVector3 = GameFacade.instance.playerController.transform.position;
        dummy = new GameObject("dummy");
        Transform dummyTransform = dummy.transform;
        dummyTransform.position = targetVector3;
        Quaternion startRotation = mainCamera.transform.rotation;
        Vector3 start = mainCamera.transform.position;
        Vector3 end = _animationHandler.transform.position;
        float time = 0.5f;
        float t = 0;
        // t grows by deltaTime/0.5 each frame, so the slide lasts about half a second; Lerp clamps
        // t, so the last frame lands exactly on the end point.
        while (t < 1)
        {
            yield return null;
            t += (Time.deltaTime/time);
            mainCamera.transform.position = Vector3.Lerp(start, end, t);
        }

        // Saved in the field so StartDeathAnimaton can restore it if this coroutine is stopped
        // during the spin.
        currParent = mainCamera.transform.parent;
        Transform mainCameraTransform = mainCamera.transform;
        mainCameraTransform.parent = dummyTransform;
        // The helper starts at zero rotation and turns 130 degrees per second, so the spin lasts
        // about 350/130 ≈ 2.7 seconds.
        while (dummyTransform.eulerAngles.y < 350)
        {
            yield return null;
            dummyTransform.Rotate(0, 130*Time.deltaTime, 0);
            // In the first half of the turn the camera moves forward along its own axis and
            // pitches one way; the second half reverses those moves, so it ends near where it
            // started.
            if (dummyTransform.eulerAngles.y < 180)
            {
                mainCamera.transform.Translate(3f*Vector3.forward*Time.deltaTime);
                mainCamera.transform.Translate(1f*Vector3.down*Time.deltaTime, Space.World); // move targetPoint
                mainCameraTransform.Rotate(-3*Time.deltaTime, 0, 0);
            }
            else
            {
                mainCamera.transform.Translate(-3f*Vector3.forward*Time.deltaTime);
                mainCamera.transform.Translate(-1f*Vector3.down*Time.deltaTime, Space.World); // move targetPoint
                mainCameraTransform.Rotate(3*Time.deltaTime, 0, 0);
            }
        }
       
        mainCamera.transform.rotation = startRotation;
        mainCamera.transform.parent = currParent;
        Destroy(dummy);
        
        ResetMainCamera();

        GameFacade.instance.field.createBonusIcons(GameFacade.instance.playerController.cell, false);
    }

    private void ResetMainCamera()
    {
        swipeAndPinchZoom.Reset();
        swipeAndPinchZoom.PauseUpdate = false;
    }

    private IEnumerator AnimatePlayerFatalDeath()
    {
        mainCamera = Camera.mainCamera;
        if (mainCamera == null)
        {
            throw new Exception("There is no main camera");
        }
        swipeAndPinchZoom = mainCamera.GetComponent<SwipeAndPinchZoom>();
        swipeAndPinchZoom.PauseUpdate = true;
        Vector3 targetVector3 = GameFacade.instance.playerController.transform.position;
        // Held in a local rather than the dummy field, so the ordinary sequence's restore step
        // does not see this helper.
        GameObject dummy = new GameObject("dummy");
        Transform dummyTransform = dummy.transform;
        dummyTransform.position = targetVector3;
        Quaternion startRotation = mainCamera.transform.rotation;
        Vector3 start = mainCamera.transform.position;
        Vector3 end = _animationHandler.transform.position;
        float time = 0.5f;
        float t = 0;
        while (t < 1)
        {
            yield return null;
            t += (Time.deltaTime / time);
            // The end point is shifted 1.5 units along world x compared with the ordinary
            // sequence.
            mainCamera.transform.position = Vector3.Lerp(start, end - new Vector3(1.5f, 0f, 0f), t);
        }

        Transform currParent = mainCamera.transform.parent;
        Transform mainCameraTransform = mainCamera.transform;
        mainCameraTransform.parent = dummyTransform;
        while (dummyTransform.eulerAngles.y < 180)
        {
            yield return null;
            dummyTransform.Rotate(0, 130 * Time.deltaTime, 0);
            mainCamera.transform.Translate(1*Vector3.forward*Time.deltaTime);
            mainCamera.transform.Translate(1*Vector3.down*Time.deltaTime, Space.World); // move targetPoint
            mainCameraTransform.Rotate(-1 * Time.deltaTime, 0, 0);
        }
        // Keeps turning at 30 degrees per second with no exit; only stopping the coroutine ends
        // it.
        while (true)
        {
            yield return null;
            dummyTransform.Rotate(0, 30 * Time.deltaTime, 0);
        }
    }

    void PlayerControllerOnOnStateChangedToFatalDeath()
    {
        StopDeathAnimation();
    }

    /// <summary>
    /// Stops the handler's animation, hides it, and returns input to the zoom controller after a
    /// reset.
    /// </summary>
    public void StopDeathAnimation()
    {
        _animationHandler.animation.Stop();
        _animationHandler.gameObject.SetActive(false);
        swipeAndPinchZoom.Reset();
        swipeAndPinchZoom.PauseUpdate = false;
    }

    /// <summary>
    /// Subscribed in AnimatePlayerExplosion after the handler is shown; any finished AnimationType
    /// ends the sequence.
    /// </summary>
    void AnimationHandlerOnAnimationEnded(AnimationType animationType)
    {
        StopDeathAnimation();
    }
}
