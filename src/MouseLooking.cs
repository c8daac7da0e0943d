/*
 * Turns touch drags into yaw and pitch for a first-person view, ignoring touches in a narrow strip
 * along the left edge. Update follows one tracked touch, adds its movement scaled by sensitivity
 * and frame time to the stored angles, and clamps them. Yaw goes on this transform; pitch goes on
 * root or, when root is null, on this transform as well. Both sensitivities come from one stored
 * pref. originalRotation is captured again two seconds after Start, and angles are applied
 * relative to it. A stun value adds a pitch kick that decays every frame.
 */
using UnityEngine;

/// <summary>
/// Class name	: MouseLooking.cs
/// Purpose			: a quick approach to an FPS look controller driven by touch input
/// </summary>
public class MouseLooking : MonoBehaviour
{
    
    // Fields	 
    float rotationX = 0;
    /// <summary>
    /// Accumulated yaw and pitch in degrees. The temp copies hold last frame's angles, to which the
    /// next drag delta is added.
    /// </summary>
    float rotationY = 0;
    float rotationXtemp = 0;
    float rotationYtemp = 0;

    Quaternion originalRotation;
    /// <summary>
    /// Extra pitch set by Stun. Update moves it a twentieth of the way to 0 each frame, so 10
    /// becomes 9.5 after one frame.
    /// </summary>
    float stunY;
    /// <summary>
    /// Smoothed previous touch point, with y measured from the top of the screen. Each frame's
    /// delta is taken against it.
    /// </summary>
    Vector2 controllerPositionTemp;
    Vector2 controllerPositionNext;

    public Texture2D tex;
    Rect bounds;
    int width;
    public Transform root;
    public bool canTouch;

    public float sensitivityX = 1F;
    public float sensitivityY = 1F;
    public float minimumX = -360F;
    public float maximumX = 360F;
    public float minimumY = -60F;
    public float maximumY = 60F;
    public float delayMouse = 1f;
    /// <summary>
    /// Sign applied to vertical drag; -1 inverts pitch.
    /// </summary>
    public int dir = 1;

    /// <summary>
    /// Position in the touch list of the tracked touch; -1 means none.
    /// </summary>
    int index = -1;

    void Awake(){
    }
    void Start()
    {
        
        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
        originalRotation = transform.localRotation;
        SetSensitivity();
        // Captures the rest rotation again after two seconds, replacing the one taken above.
        Invoke("SetOriginalRot", 2.0f);

    }

    void SetOriginalRot()
    {
        originalRotation = transform.localRotation;
    }


    /// <summary>
    /// Reads one stored sensitivity pref into both axes. Update also copies sensitivityX into
    /// sensitivityY every frame.
    /// </summary>
    public void SetSensitivity()
    {
        sensitivityX = Singleton<GameConfiguration>.Instance.GetGameFloatPrefsValue(Singleton<GameConfiguration>.Instance.gameSensitivityKey) ;
        sensitivityY = Singleton<GameConfiguration>.Instance.GetGameFloatPrefsValue(Singleton<GameConfiguration>.Instance.gameSensitivityKey) ;
    }

    void Update()
    {
        // While touch is disabled, the tracked touch is dropped and the view keeps its last
        // rotation.
        if (!canTouch)
        {
            index = -1;
            return;
        }


        if (ControlFreak2.CF2Input.touchCount <= 0)
        {
            index = -1;
        }
        sensitivityY = sensitivityX;

        stunY += (0f - stunY) / 20f;

        for (int i = 0; i < ControlFreak2.CF2Input.touchCount; i++)
        {
            ControlFreak2.InputRig.Touch touch = ControlFreak2.CF2Input.touches[i];
            // Touches left of Screen.width/2 - Screen.width/2.4 are skipped. Example: on a
            // 1200-pixel-wide screen that is 600 - 500 = 100, so x below 100 never turns the view.
            if (touch.position.x < (Screen.width / 2 - Screen.width / (2.4f)))
            {
                continue;
            }
            if (touch.phase == TouchPhase.Began)
            {
                // A touch that begins this frame becomes the tracked one. Its point serves as both
                // current and previous, so its first delta is zero.
                controllerPositionNext = new Vector2(touch.position.x, Screen.height - touch.position.y);
                controllerPositionTemp = controllerPositionNext;
                index = i;
            }
            else if (index == i)
            {
                controllerPositionNext = new Vector2(touch.position.x, Screen.height - touch.position.y);
                Vector2 delta = controllerPositionNext - controllerPositionTemp;

                rotationX = rotationXtemp + delta.x * sensitivityX * Time.deltaTime;
                rotationY = rotationYtemp + dir * delta.y * sensitivityY * Time.deltaTime;

                // The previous point moves only 30% toward the current one, so a finger that stops
                // still turns the view for a few more frames.
                controllerPositionTemp = Vector2.Lerp(controllerPositionTemp, controllerPositionNext, 0.3f);

                // On release, the follow point is reset to a remaining touch and Update returns
                // before applying or storing this frame's rotation.
                if (touch.phase == TouchPhase.Ended)
                {
                    if (ControlFreak2.CF2Input.touchCount == 2 && index == 0)
                    {
                        controllerPositionNext = new Vector2(ControlFreak2.CF2Input.touches[1].position.x, Screen.height - ControlFreak2.CF2Input.touches[1].position.y);
                        controllerPositionTemp = controllerPositionNext;
                        index = 0;
                        return;
                    }
                    else if (ControlFreak2.CF2Input.touchCount == 1)
                    {
                        controllerPositionNext = new Vector2(ControlFreak2.CF2Input.touches[0].position.x, Screen.height - ControlFreak2.CF2Input.touches[0].position.y);
                        controllerPositionTemp = controllerPositionNext;
                        index = 0;
                        return;
                    }
                }
                break;
            }
        }


        // A lone touch that is not tracked as index 0 is taken over with a zero delta.
        if ((ControlFreak2.CF2Input.touchCount == 1) && (index != 0))
        {
            controllerPositionNext = new Vector2(ControlFreak2.CF2Input.touches[0].position.x, Screen.height - ControlFreak2.CF2Input.touches[0].position.y);
            controllerPositionTemp = controllerPositionNext;
            index = 0;
        }

        // A full turn resets yaw to 0, along with the temp copy, so the next frame also starts
        // from 0.
        if (rotationX >= 360)
        {
            rotationX = 0;
            rotationXtemp = 0;
        }
        if (rotationX <= -360)
        {
            rotationX = 0;
            rotationXtemp = 0;
        }

        // With the default limits, yaw turns freely and pitch stays within 60 degrees either way.
        rotationX = ClampAngle(rotationX, minimumX, maximumX);
        rotationY = ClampAngle(rotationY, minimumY, maximumY);

        Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
        Quaternion yQuaternion = Quaternion.AngleAxis(rotationY + stunY, Vector3.left);


        // With root set, this transform takes only yaw and root takes only pitch, with their other
        // Euler axes zeroed. Without root, both go on this transform with roll zeroed.
        if (root != null)
        {
            transform.localRotation = originalRotation * xQuaternion;
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);

            root.localRotation = originalRotation * yQuaternion;
            root.localEulerAngles = new Vector3(root.localEulerAngles.x, 0, 0);
        }
        else
        {
            transform.localRotation = originalRotation * xQuaternion * yQuaternion;
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0);
        }

        rotationXtemp = rotationX;
        rotationYtemp = rotationY;
    }

    /// <summary>
    /// Sets a pitch offset in degrees that Update adds on top of rotationY and eases back toward
    /// zero.
    /// </summary>
    void Stun(float val)
    {
        stunY = val;
    }

    // Methods
    /// <summary>
    /// just clamps the angle
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        // Wraps by at most one turn before clamping. Example: 370 becomes 10, which is then
        // clamped to the limits.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
