/*
 * Turns the player and the camera from a touch drag. OnMouseDown captures one finger id, and each
 * Update finds that finger among the current touches, yawing the player by horizontal movement and
 * pitching the camera through the shared ControlY accumulator. OnMouseUp releases the finger. The
 * turn rate comes from Sensitivity, which CameraOptions sets.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour 
{
    private GameManager gManager;
    public dfMobileTouchInputSource touches;
    private Transform player;
    private Transform camera;
    private ControlY conY;
    
    /// <summary>
    /// -1 means no finger is captured.
    /// </summary>
    private int fingerId = -1;
	

	public RotationAxes axes = RotationAxes.MouseXAndY;
	private float sensitivityTouch = 0.2f;

	private bool move;

	private float rotationX;

	/// <summary>
	/// Stores the given value times 2.3, so the 0.225 that CameraOptions applies by default becomes
	/// about 0.52 degrees per unit of touch delta.
	/// </summary>
	public float Sensitivity
	{
		get
		{
			return sensitivityTouch;
		}
		set
		{
			this.sensitivityTouch = value*2.3f;
		}
	}

	void Awake()
	{
		// Replaces any instance assigned in the inspector.
		touches = new dfMobileTouchInputSource();
        conY = FindObjectOfType(typeof(ControlY)) as ControlY;
	}


    /// <summary>
    /// The player and camera transforms are fetched through GameManager in Start, which runs after
    /// Awake.
    /// </summary>
    void Start()
    {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        this.player = this.gManager.Player.transform;
        this.camera = gManager.MainCamera.transform;
    }


    public void OnMouseDown(dfControl control, dfTouchEventArgs args)
    {
		this.move = true;
		this.fingerId = args.Touch.fingerId;
    }

    public void OnMouseUp()
    {
        this.move = false;
        fingerId = -1;
    }

    void Update()
    {

        if (this.move)
        {
            for (int i = 0; i < this.touches.TouchCount; i++)
            {
                dfTouchInfo touch = touches.GetTouch(i);

                if (touch.fingerId == fingerId)
                {
                    if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                    {
                        // A diagonal drag turns both axes, a purely horizontal drag only yaws, and
                        // anything else, including a purely vertical drag, only pitches.
                        if (touch.deltaPosition.y != 0f && touch.deltaPosition.x != 0f)
                        {
                            // Yaw adds to the player's current angle, while pitch goes through
                            // ControlY, which accumulates and clamps it; the camera angle is
                            // negated so a positive total tilts the view up.
                            rotationX = player.localEulerAngles.y + touch.deltaPosition.x * sensitivityTouch;

                            this.conY.RotationY = touch.deltaPosition.y * sensitivityTouch;

                            player.localEulerAngles = new Vector3(0.0f, this.rotationX, 0f);
                            this.camera.localEulerAngles = new Vector3(-this.conY.RotationY, 0f, 0f);



                        }
                        else if (touch.deltaPosition.x != 0f)
                        {
                            rotationX = player.localEulerAngles.y + touch.deltaPosition.x * sensitivityTouch;
                            player.localEulerAngles = new Vector3(0.0f, this.rotationX, 0f);
                        }
                        else
                        {
                            this.conY.RotationY = touch.deltaPosition.y * sensitivityTouch;
                            this.camera.localEulerAngles = new Vector3(-this.conY.RotationY, 0f, 0f);
                            
                        }
                        
                    }



                }
            }
        }

    }

    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }
	
	
}
