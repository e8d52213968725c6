/*
 * Switches the player in and out of swimming through trigger callbacks on a collider named
 * "UnderWaterCol". Entering starts swimming, plays the splash and turns on the bubbles, blur and
 * fog. While inside, the effects follow whether this object is above or below height 31.2. Leaving
 * stops swimming and restores the surface fog. While isSwimng is set, Update moves the
 * CharacterController along the camera's axes and clamps the height.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerUnderwater : MonoBehaviour
{
    private Camera MainCamera;

    public GameObject player;

    private BlurOptimized BlurEffect;	

    private GameObject bubbles;

	private Rigidbody rigidbodyPlayer;

	private AudioSource audioUnderWater;
	private AudioSource bigSplashUnderWater;

	public FirstPersonController FirstPersonController;

	public float forceSwim = 30f;
	public float SwimmgSpeed = 2f;
	
	public Rigidbody PlayerRigidBody;

	public Animator PlayerAnimator;
	
	[SerializeField]
	private MouseLook m_MouseLook;
	
	[SerializeField]
	private CharacterController characterController;

	public bool isSwimng;

    // Use this for initialization

    void Start()

    {
        this.MainCamera = Camera.main;
        // The bubbles are the player's second child, and the blur sits on this object's first
        // child.
        this.bubbles = player.transform.GetChild(1).gameObject;
        this.rigidbodyPlayer = this.GetComponent<Rigidbody>();
        // Overrides any inspector value with the FirstPersonController on this object.
        FirstPersonController = this.GetComponent<FirstPersonController>();
        BlurEffect = this.transform.GetChild(0).GetComponent<BlurOptimized>();
	}

	private void Update()
	{

		if (isSwimng)
		{
			this.Swim();
		}
		
	}

	
	private void ActivateFogUnderWater()
    {
	    RenderSettings.fog = true;
	    RenderSettings.fogDensity = 0.1f;
	    RenderSettings.fogColor = new Color32(30,45,75,255);
    }
    
    private void DeactivateFogUnderWater()
    {
	    RenderSettings.fog = false;
	    // Surface fog stays off, but its density and colour are reset to surface values.
	    RenderSettings.fogDensity = 0.03f;
	    RenderSettings.fogColor = new Color32(49,43,43,255);

    }
    
    private void ActivateEffectsUnderWater()

    {
        if (bubbles != null)
            bubbles.SetActive(true);

        if (BlurEffect != null)
            BlurEffect.enabled = true;
    }

    private void DeactivateEffectsUnderWater()
    {
	    
	    if (bubbles != null)
		    bubbles.SetActive(false);

	    if (BlurEffect != null)
		    BlurEffect.enabled = false;

    }

    void OnTriggerEnter(Collider col)
    {
	    if (col.name.Equals("UnderWaterCol"))
	    {
		    // The water collider must hold at least two AudioSources: the ambient loop first, the
		    // splash second.
		    audioUnderWater = col.GetComponents<AudioSource>()[0];
		    bigSplashUnderWater = col.GetComponents<AudioSource>()[1];
		    if (transform.position.y >= 31.2f && !audioUnderWater.isPlaying)
			    audioUnderWater.Play();
		    Swimming();
		    bigSplashUnderWater.Play();
		    ActivateEffectsUnderWater();
		    ActivateFogUnderWater();
	    }
    }
    
    void OnTriggerStay(Collider col)
    {
	    if (col.name.Equals("UnderWaterCol"))
	    {
		    audioUnderWater = col.GetComponents<AudioSource>()[0];
		    bigSplashUnderWater = col.GetComponents<AudioSource>()[1];
		    // At or above height 31.2, this object counts as surfaced, so the underwater audio,
		    // effects and fog are turned off.
		    if (transform.position.y >= 31.2f)
		    {
			    if (audioUnderWater.isPlaying)
				    audioUnderWater.Stop();
			    DeactivateEffectsUnderWater();
			    DeactivateFogUnderWater();
		    }
		    else
		    {
			    if (!audioUnderWater.isPlaying)
				    audioUnderWater.Play();
			    ActivateFogUnderWater();
			    ActivateEffectsUnderWater();
		    }
	    }
    }

    void OnTriggerExit(Collider col)
    {
	    if (col.name.Equals("UnderWaterCol"))
	    {
		    this.NotSwimming();
		    // GetComponent returns the first AudioSource, the same ambient loop that was taken at
		    // index 0 on entry.
		    audioUnderWater = col.GetComponent<AudioSource>();
		    audioUnderWater.Stop();
		    DeactivateEffectsUnderWater();
		    DeactivateFogUnderWater();
	    }
    }
    
	private void Swim()
	{
		float walkH = Input.GetAxis("Horizontal");
        float walkV = Input.GetAxis("Vertical");
        Vector3 fwd = Camera.main.transform.forward;
        Vector3 right = Camera.main.transform.right;
        fwd = fwd.normalized;
        right = right.normalized;
        
        // Normalizing keeps diagonal input from moving faster. The forward part follows the camera
        // pitch, so looking up or down moves vertically; with speed 2, forward input moves 2 units
        // per second along the view.
        Vector3 desiredDirection = new Vector3(walkH, 0, walkV).normalized;
        Vector3 desiredMove = desiredDirection * SwimmgSpeed * Time.deltaTime;
        desiredMove = (desiredMove.x * right) + (desiredMove.z * fwd);
        
        
		characterController.Move(desiredMove);
        
        //Clamp swimming 
        float posY = this.transform.position.y;
        if (!FirstPersonController.m_CharacterController.isGrounded)
        {
            // The upper limit of 31.25 sits 0.05 above the surfaced threshold, so the player can
            // rise just far enough to count as out of the water.
            posY = Mathf.Clamp(this.transform.position.y, -20, 31.25f);
        }

        this.transform.position = new Vector3(this.transform.position.x, posY, this.transform.position.z);
    }
    
    
    void Swimming()

    {
	    isSwimng = true;
	    FirstPersonController.m_Swimming = isSwimng;
	    PlayerAnimator.SetBool("Swimming", isSwimng);
	    // The Rigidbody is non-kinematic only while swimming.
	    PlayerRigidBody.isKinematic = false;

    }
    
    void NotSwimming()

    {
	    
	    isSwimng = false;
	    FirstPersonController.m_Swimming = isSwimng;
	    PlayerAnimator.SetBool("Swimming", isSwimng);
	    PlayerRigidBody.isKinematic = true;
    }
    
    void OnDrawGizmos()

    {

        Gizmos.color = Color.blue;

        // Draws a 10-unit blue ray along the camera's forward direction in the editor.
        Gizmos.DrawRay(transform.position, Camera.main.transform.forward * 10);

    }

}
