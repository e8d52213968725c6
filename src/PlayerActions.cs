/*
 * Turns player input into actions each frame: attacking, walking, running, blocking, weapon
 * switching, inventory, pause, the build ring menu and using water collectors. Start caches
 * components from this object and its parent, and then Actions calls each handler in a fixed
 * order. Every handler after the pause check is skipped while the game is paused. Hited is public
 * and does the melee damage. It only acts while the base-layer clip name contains "attack", and
 * then it hits everything in a sphere around AttackPoint, sending each hit to a handler chosen by
 * tag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class PlayerActions : MonoBehaviour
{
	/// <summary>
	/// Looked up in Start by the "GameManager" tag.
	/// </summary>
	private GameManager GameManager;

	public GameObject m_PlayerAnimator; // The Animator on the PlayerAnimator

	AnimatorClipInfo[] m_CurrentClipInfo; //Info from current animations playing

	public Animator m_Animator; //Animator from player

	/// <summary>
	/// The first three entries are random two-handed variants; index 3 is used only for the spear.
	/// </summary>
	List<string> Attacks = new List<string> { "Attack", "Attack2", "Attack3", "Attack4" };

	public bool inventoryOpened;

	public GameObject inventory;

	public GameObject ringMenu;

	public MenuScript MenuSC;

	public GameObject[] Weapons;

	/// <summary>
	/// Index into Weapons that wraps in both directions in ChangeWeapon; the starting value of 1
	/// needs at least two weapons.
	/// </summary>
	public int activeWeapon = 1;

	public Transform AttackPoint;

	public float AttackRange = 2f;

	public LayerMask hitLayers;

	public float AttackRate = 2f;
	private float NextAttackTime;
	
	private Animator EnemyAnimator;

	private Tree Tree;

	private AudioSource ChopAudioSource;

	public TreesManager treesManager;
	
	private bool inputEnabled = true;

	private bool attackInputEnabled = true;

	public AudioSource[] Bloods;

	public GameObject BloodParticles;
	public GameObject SawdustParticles;
	public AudioSource HitThing;

	public bool tocado;
	
	FirstPersonController PlayerController;
	Player Player;

	BuildingSystem buildingSystem;
	BuildUIController buildUIController;
	Animal Animal;
	Animator AnimalAnimator;

	public AudioSource BrokeBox;

	public AudioSource[] swings;

	private Rigidbody playerRigidBody;

	public bool IsBlocking;

	public AudioSource Fatigue;
	
	private void Start()
	{
		// Requires a parent object that carries both a Rigidbody and a FirstPersonController.
		playerRigidBody = this.transform.parent.GetComponent<Rigidbody>();
		GameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		m_Animator = m_PlayerAnimator.GetComponent<Animator>(); //Fetch the Player animator
		Player = this.GetComponent<Player>();
		MenuSC = ringMenu.GetComponent<MenuScript>();
		PlayerController = this.transform.parent.GetComponent<FirstPersonController>();
		buildingSystem = GetComponentInParent<BuildingSystem>();
		buildUIController = GetComponent<BuildUIController>();
	} // Update is called once per frame

	private void Update()
	{
		Actions();
	}

	private void OnDrawGizmosSelected()
	{
		if (AttackPoint == null)
			return;
		Gizmos.DrawWireSphere(AttackPoint.position, AttackRange);
	}

	private void Actions()
	{
		// Runs before the pause check so the pause button still responds while paused.
		OpenStartOptions();
		if (GameManager.IsGamePaused)
			return;
		Attack();
		Walk();
		Run();
		OpenInventory();
		OpenCloseBuildMenu();
		CancelCurrentPreviewBuild();
		BuildObject();
		ChangeWeapon();
		Block();
		DefineIdleAnimation();
		UseElement();
	}

	private void UseElement()
	{
		// The ray starts at this object but follows the camera's forward direction, with no length
		// limit; only a hit whose name contains "WaterCollector" reacts.
		if (Physics.Raycast(transform.position, Camera.main.transform.forward, out var hit))
		{

			if (Input.GetKeyDown(KeyCode.E) || Input.GetButtonDown("R"))
			{
				if (hit.transform.name.Contains("WaterCollector"))
					hit.transform.GetComponent<WaterCollectorController>().DrinkWaterCollected();
			}

		}
	}

	private void DefineIdleAnimation()
	{
		// Selects the spear idle pose by the active weapon's GameObject name.
		switch (Weapons[activeWeapon].name)
		{
			case "4-Lanza":
				//Play Anim to Hold Spear
				m_Animator.SetBool("Spear", true);
				break;
			default:
				//Play 2Hand Anim
				m_Animator.SetBool("Spear", false);
				break;
		}
	}

	void InvokeHitReaction(Animator EnemyAnimator, string reaction)
	{

		EnemyAnimator.SetTrigger(reaction);

	}

	private void PlaySwing()
	{
		// The axe uses the swing sound in swings[0], and every other weapon uses swings[1].
		switch (Weapons[activeWeapon].name)
		{
			case "2-Hacha":
				PlaySwingSharp();
				break;
			default:
				PlaySwingRustict();
				break;
		}
	}

	private void PlaySwingSharp()
	{
		if (!swings[0].isPlaying)
		{
			swings[0].Play();
		}
	}

	private void PlaySwingRustict()
	{
		if (!swings[1].isPlaying)
		{
			swings[1].Play();
		}
	}

	private void Attack()
	{
		if (!PlayerController.CanMove)
			return;

		// This reset runs on every frame unless a click press and a held Fire1 occur together. It
		// comes before the trigger is set below, so a new trigger lives until the next frame's
		// reset.
		if (!Input.GetMouseButtonDown(0) || !Input.GetButton("Fire1"))
		{
			m_Animator.ResetTrigger("Attack");
			m_Animator.ResetTrigger("Attack2");
			m_Animator.ResetTrigger("Attack3");
		}

		if (Input.GetMouseButtonDown(0) || Input.GetButton("Fire1"))
		{
			// While energy recharges, attacks are refused and only the fatigue sound plays.
			if (Player.IsRecharginEnergy)
			{
				if (!Fatigue.isPlaying)
				{
					Fatigue.Play();
				}
				return;
			}
			if (!attackInputEnabled)
				return;
			//Play Hit Animation
			if (Weapons[activeWeapon].name == "4-Lanza")
			{
				// Spear Attack has just one animation
				var spearAttack = Attacks[3];
				m_Animator.SetTrigger(spearAttack);
			} else
			{
				// The integer Random.Range excludes its upper bound, so it picks "Attack",
				// "Attack2" or "Attack3".
				var attack = Attacks[UnityEngine.Random.Range(0, 3)];
				m_Animator.SetTrigger(attack);
			}

			//Fetch the current Animation clip information for the base layer
			m_CurrentClipInfo = this.m_Animator.GetCurrentAnimatorClipInfo(0);
			//Keep input enabled while an attack clip is playing
			if (m_CurrentClipInfo[0].clip.name.Contains("attack"))
				return;
			// The lock is set only when the current clip is not yet an attack. It is released in
			// the else branch once neither the mouse click nor Fire1 is held.
			attackInputEnabled = false;

		}
		else
		{
			m_Animator.ResetTrigger("Attack");
			m_Animator.ResetTrigger("Attack2");
			m_Animator.ResetTrigger("Attack3");

			attackInputEnabled = true;
		}

	}

	private void Walk()
	{
		bool walking = (
			// WASD keys
			Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.S) ||
			//All keys in D-Pad and Analog Stick
			Input.GetAxis("Horizontal") > 0 || Input.GetAxis("Horizontal") < 0 || Input.GetAxis("Vertical") > 0 || Input.GetAxis("Vertical") < 0
			);

		// Running cancels walking only outside recharge, so holding run while recharging still
		// walks.
		bool running = (Input.GetMouseButtonDown(1) || Input.GetButton("Fire2")) && !Player.IsRecharginEnergy;
		if (walking && !running)
		{
			m_Animator.SetBool("Walk", true);
		}
		else
		{
			m_Animator.SetBool("Walk", false);
		}
	}

	private void Run()
	{
		bool walking = (
			// WASD keys
			Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.S) ||
			//All keys in D-Pad and Analog Stick
			Input.GetAxis("Horizontal") > 0 || Input.GetAxis("Horizontal") < 0 || Input.GetAxis("Vertical") > 0 || Input.GetAxis("Vertical") < 0
			);

		bool running = Input.GetMouseButtonDown(1) || Input.GetButton("Fire2");

		if (walking && running && !Player.IsRecharginEnergy)
		{
			m_Animator.SetBool("Run", true);
			m_Animator.SetBool("Walk", false);
			// Drains 0.1 of the energy fill per second; a full bar of 1 lasts 10 seconds of
			// running.
			Player.ReduceEnergy(0.1f * Time.deltaTime);
		}
		else
		{
			m_Animator.SetBool("Run", false);
		}
	}

	private void Block()
	{
		// The block state follows press and release edges, and holding the button changes nothing.
		if (Input.GetButtonDown("Fire3"))
		{
			m_Animator.SetBool("Block", true);
			IsBlocking = true;
		}
		else if (Input.GetButtonUp("Fire3"))
		{
			m_Animator.SetBool("Block", false);
			IsBlocking = false;
		}
	}

	private void OpenStartOptions()

	{

		if (Input.GetKeyDown(KeyCode.Q) || Input.GetButtonDown("Start"))

		{

			this.GameManager.PauseGame();

		}
	}

	private void OpenInventory()

	{

		if (Input.GetKeyDown(KeyCode.I) || Input.GetButtonDown("Select"))

		{

			inventoryOpened = !inventoryOpened;

			// Movement is disabled while the inventory is open, which also stops Attack through
			// CanMove.
			PlayerController.CanMove = !inventoryOpened;

			inventory.SetActive(inventoryOpened);

		}
	}

	void OpenCloseBuildMenu()
	{
		// The ring menu cannot be toggled while a building preview is being placed.
		if (buildingSystem.IsBuilding)
			return;
		if (Input.GetKeyDown(KeyCode.P) || Input.GetButtonDown("L"))
		{
			ringMenu.SetActive(!ringMenu.activeInHierarchy);
		}
	}

	void CancelCurrentPreviewBuild()
	{
		if (buildingSystem.IsBuilding)
		{
			// This is the same Fire2 button that Run uses. Cancelling destroys the preview and
			// restores the normal UI.
			if (Input.GetKeyDown(KeyCode.B) || Input.GetButtonDown("Fire2"))
			{				
				Destroy(buildingSystem.curPrev);
				buildingSystem.IsBuilding = false;
				buildUIController.DeactivateUIBtnCancel();
				buildUIController.DeactivateUIBtnBuild();
				buildUIController.ActivateOtherElements();
			}
		}
	}
	private void BuildObject()
	{
		if (ringMenu.activeInHierarchy && IsSelectionAvailable(MenuSC.selection))
		{
			// Acts on key release. If CanCreate fails, the menu stays open and no preview is
			// started.
			if (Input.GetKeyUp(KeyCode.E) || Input.GetButtonUp("R"))
			{
				buildingSystem.AssignCurrentObject(MenuSC.selection);
				if (!buildingSystem.CanCreate())
					return;
				buildUIController.ActivateUIBtnCancel();
				buildUIController.ActivateUIBtnBuild();
				buildUIController.DeactivateOtherElements();

				buildingSystem.ChangeCurrentBuilding();
				buildingSystem.IsBuilding = true;
				ringMenu.SetActive(false);
			}
		}

	}

	bool IsSelectionAvailable(int selection)
	{
		List<int> availableSelections = new List<int>{ 4, 6, 7, 5 };
		if (availableSelections.Contains(selection))
			return true;
		return false;
	}
	private void ChangeWeapon()
	{
		// inputEnabled allows one weapon step per push of the LeftRight axis. The N and M key
		// checks are reached only while that axis is non-zero.
		if (Input.GetAxisRaw("LeftRight") != 0)
		{

			if (!inputEnabled)
				return;

			inputEnabled = false;
			if (Input.GetKeyDown(KeyCode.N) || Input.GetAxisRaw("LeftRight") == -1)
			{

				Weapons[activeWeapon].SetActive(false);

				// Stepping back from the first weapon wraps to the last; with four weapons, 0 goes
				// to 3.
				if (activeWeapon == 0)
				{

					activeWeapon = Weapons.Length - 1;

					Weapons[activeWeapon].SetActive(true);

				}
				else
				{

					activeWeapon--;

					Weapons[activeWeapon].SetActive(true);

				}

			}

			if (Input.GetKeyDown(KeyCode.M) || Input.GetAxisRaw("LeftRight") == 1)
			{

				Weapons[activeWeapon].SetActive(false);

				// Stepping forward from the last weapon wraps to the first; with four weapons, 3
				// goes to 0.
				if (activeWeapon == Weapons.Length - 1)
				{

					activeWeapon = 0;

					Weapons[activeWeapon].SetActive(true);

				}
				else
				{

					activeWeapon++;

					Weapons[activeWeapon].SetActive(true);

				}

			}

		}
		else
		{
			inputEnabled = true;
		}

	}

	public void Hited()
	{
		//Fetch the current Animation clip information for the base layer
		m_CurrentClipInfo = this.m_Animator.GetCurrentAnimatorClipInfo(0);
		var currentAnimation = m_CurrentClipInfo[0].clip.name;
		// Hits count only during a clip whose name contains lowercase "attack".
		if (!currentAnimation.Contains("attack"))
			return;
		PlaySwing();
		// Returns every collider in hitLayers within AttackRange, so an object with several
		// matching colliders is handled once per collider.
		Collider[] hitObjects = Physics.OverlapSphere(AttackPoint.position, AttackRange, hitLayers);

		foreach (var hitObject in hitObjects)
			switch (hitObject.transform.tag)
			{
				case "Tree":
					this.ChopTree(hitObject);
					break;
				case "Enemy":
					this.AttackEnemy(hitObject, currentAnimation);
					break;
				case "Object":
					this.HitObject(hitObject);
					break;
				case "Animal":
					AttackAnimal(hitObject);
					break;
				case "TreeCollider":
					// Tree colliders react only when the axe is active.
					PlaceTree(hitObject);
					break;
			}

		
	}

	private void PlaceTree(Collider hitTreeCollider)
	{
		if (Weapons[activeWeapon].name.Equals("2-Hacha"))
			treesManager.PlaceTree(hitTreeCollider);
	}

	public void AttackAnimal(Collider hitAnimal)
	{


		this.Animal = hitAnimal.GetComponent<Animal>();

		if (this.Animal.IsDead)
			return;

		this.AnimalAnimator = hitAnimal.GetComponent<Animator>();

		// Random.Range(0, 3) picks among Bloods[0] to Bloods[2], so at least three blood sources
		// are needed.
		this.Bloods[Random.Range(0, 3)].Play();

		// Damage is chosen by name: rabbit 20, deer 15, boar 11. Any other living animal bleeds
		// but loses no health.
		if (hitAnimal.name.Contains("Rabbit"))

		{

			this.Animal.Health -= 20;

		}
		else if (hitAnimal.name.Contains("Deer"))

		{

			this.Animal.Health -= 15;

		}
		else if (hitAnimal.name.Contains("Boar"))

		{

			this.Animal.Health -= 11;

		}

	}	public bool ReduceEnemyHealth(Collider hitEnemy)
		{
			// The enemy type comes from the root object's name. The Mutant component is read from
			// the root, while the others are read from the collider's own object. A dead enemy
			// still returns true, so blood still plays.
			var enemyName = hitEnemy.transform.root.name;
			if (enemyName.Contains("Mutant"))
			{
				Mutant mutant = hitEnemy.transform.root.GetComponent<Mutant>();
				if (!mutant.IsDead)
				{
					mutant.Health -= 10;
				}
				return true;
			}
			else if (enemyName.Contains("Zombie"))
			{
				EnemyZombie zombie = hitEnemy.GetComponent<EnemyZombie>();
				if (!zombie.IsDead)
				{	
					zombie.Health -= 10;
				}
				return true;
			}
			else if (enemyName.Contains("Night"))
			{
				NightMonster nightMonster = hitEnemy.GetComponent<NightMonster>();
				if (!nightMonster.IsDead)
				{
					nightMonster.Health -= 10;
				}
				return true;
			}
			return false;

		}

	public void AttackEnemy(Collider hitEnemy, string attack)
	{
		
			if (!ReduceEnemyHealth(hitEnemy))
			{
				return;
			}
        

			Bloods[Random.Range(0, 3)].Play();
			ActivateBloodParticles();
			// The method is invoked by name after 0.5 seconds; each hit schedules its own
			// deactivation.
			this.Invoke("DeactivateBloodParticles", 0.5f);
        
	}

	private void ActivateBloodParticles()
	{
		this.BloodParticles.SetActive(true);
	}
	
	private void DeactivateBloodParticles()
	{
		this.BloodParticles.SetActive(false);
	}

	private void ActivateSawdustParticles()
	{
		this.SawdustParticles.SetActive(true);
	}
	
	private void DeactivateSawdustParticles()
	{
		this.SawdustParticles.SetActive(false);
	}

	public void HitObject(Collider hitItem)
	{
		HitThing.Play();
		if (hitItem.name.Contains("Box"))
			DestroyBox(hitItem);
	}

	private void ChopTree(Collider hitTree)
	{
		this.Tree = hitTree.GetComponent<Tree>();

		if (this.Tree != null && this.Tree.Health > 0)
		{
			// Uses the tree's second AudioSource. Any weapon plays the chop sound and sawdust, but
			// only the axe removes 10 health.
			this.ChopAudioSource = hitTree.GetComponents<AudioSource>()[1];
			this.ChopAudioSource.Play();
			if (Weapons[activeWeapon].name.Equals("2-Hacha"))
				this.Tree.ReduceHealth(10);
			this.ActivateSawdustParticles();
			this.Invoke("DeactivateSawdustParticles", 0.5f);
		}
	}
	
	private void DestroyBox(Collider hitBox)
	{
		Box box = hitBox.GetComponent<Box>();

		// Each hit removes 10 health, and a box already at 0 gets no sound or particles.
		if (box != null && box.Health > 0)
		{
			this.BrokeBox.Play();
			box.Health -= 10;
			this.ActivateSawdustParticles();
			this.Invoke("DeactivateSawdustParticles", 0.5f);
		}
	}
}
