/*
 * Simulates the player's survival stats and mirrors them to the HUD. Each frame, while the player
 * is alive, Update raises thirst, hunger and energy by their rate times Time.deltaTime. If thirst
 * or hunger has reached its maximum, health drains, and the player is marked dead once health is
 * at zero. The HUD sliders and images are then refreshed, and PlayerStates flashes a coloured
 * warning panel. Other components call ReduceHealth, ReduceEnergy, Eat and Drink, and
 * PlayerActions reads IsRecharginEnergy to block attacking and running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class Player : MonoBehaviour
{

	public float maxHealth;
	public float maxThirst;
	public float maxHunger;
	public float maxEnergy;
	public float thirstIncreaseRate;
	public float hungerIncreaseRate;
	public float energyIncreaseRate;
	public float health;
	public float thirst;
	public float hunger;
	public float energy;
	public bool IsDead;
	public Slider sliderHealth;
	public Slider sliderHunger;
	public Slider sliderThirst;
	public Image ImageHealth;
	public Image ImageHunger;
	public Image ImageThirst;
	public Image ImageEnergy;
	public bool IsRecharginEnergy;
	public bool IsUnderThirst;
	public bool IsUnderHunger;
	public FirstPersonController PlayerController;
	public AudioSource Chew;
	public AudioSource Swallow;
	public AudioSource Hurt;
	public GameManager gameManager;
	public PlayerStates PlayerStatesController;

	public bool Cold;

	void Start()

	{

		// Only health is reset at start; thirst, hunger and energy keep their inspector values.
		health = maxHealth;

	} // Update is called once per frame

	void Update()

	{
		// Once IsDead is set, none of these per-frame steps run again, and nothing in this class
		// clears it.
		if (!IsDead)
		{
			IncreaseThirst();
			IncreaseHunger();
			IncreaseEnergy();
			// The health drains run before HealthIsZero, so a frame that empties health also marks
			// death in that same frame.
			DieOfThirst();
			Starve();
			HealthIsZero();
			CheckHealth();
			EvalStatesUI();
		}

	}
	
	private void EvalStatesUI()
	{
		// Every check requires the panel to be inactive, so the earliest matching condition (hurt,
		// then hungry/thirsty, then cold) claims it until it hides. With maxHealth 100, the hurt
		// threshold is 33.33.
		if (!PlayerStatesController.StatesUI.activeInHierarchy && health <= maxHealth*(1f/3f))
		{
			PlayerStatesController.SetStateColorHurted();
			PlayerStatesController.ActivateStateUI();
			// The hide coroutine runs on this component and closes the panel after
			// PlayerStates.StateTimeActive seconds.
			StartCoroutine(PlayerStatesController.DeactivateStateUI());
		}
		// The threshold is 75% of the maximum; with maxHunger 100, the check fires at hunger 75.
		if(!PlayerStatesController.StatesUI.activeInHierarchy && 
		        (this.hunger >= maxHunger-maxHunger*(0.25f) || this.thirst >= maxThirst-maxThirst*(0.25f)))
		{
			PlayerStatesController.SetStateColorHungryThirsty();
			PlayerStatesController.ActivateStateUI();
			StartCoroutine(PlayerStatesController.DeactivateStateUI());
		}
		if (!PlayerStatesController.StatesUI.activeInHierarchy && Cold)
		{
			PlayerStatesController.SetStateColorCold();
			PlayerStatesController.ActivateStateUI();
			StartCoroutine(PlayerStatesController.DeactivateStateUI());
		}
	}

	private void CheckHealth()

	{

		// Health is divided by a fixed 100 rather than maxHealth, so health 50 shows a half-filled
		// bar.
		sliderHealth.value = health / 100;

		this.ImageHealth.fillAmount = health / 100;

	}

	public void HurtPlayer()

	{

		if (!Hurt.isPlaying)

		{

			Hurt.Play();

		}

	}

	public void ReduceHealth(float damage)
	
	{

		// Damage that equals or exceeds health leaves health at exactly 0 instead of a negative
		// value.
		if (health <= damage)

		{

			health = 0;

		}
		else
		{

			health -= damage;

		}

	}
	
	void IncreaseEnergy()

	{

		if (energy < maxEnergy)

		{

			// While recharging, the rate gets an extra 0.05 per second; a rate of 0.1 becomes
			// 0.15.
			if (!IsRecharginEnergy)

				energy += energyIncreaseRate * Time.deltaTime;
			else

				energy += (energyIncreaseRate+0.05f) * Time.deltaTime;


			if (energy > maxEnergy)

			{

				// The clamp sets energy exactly to maxEnergy, which lets the equality test below
				// succeed.
				energy = maxEnergy;

			}

			// Energy is written straight into the fill amount, and ReduceEnergy reads it back from
			// there, so energy lives on the image's 0 to 1 fill scale.
			this.ImageEnergy.fillAmount = energy;

		}

		if (IsRecharginEnergy && energy == maxEnergy)
		{

			IsRecharginEnergy = false;
			this.PlayerController.IsRecharginEnergy = false;
			ImageEnergy.color = new Color32(83, 255, 0, 255);

		}

	}

	public void ReduceEnergy(float reduce)

	{

		this.ImageEnergy.fillAmount -= reduce;
		// Energy is derived from the clamped image fill, which keeps the field and the bar in
		// step.
		this.energy = this.ImageEnergy.fillAmount;

		if (energy < 0)
		{
			this.energy = 0;
		}

		// Empty energy starts recharge mode: the bar turns red and the controller flag is set.
		// IncreaseEnergy clears both once energy is full again.
		if (energy == 0)

		{

			IsRecharginEnergy = true;

			this.PlayerController.IsRecharginEnergy = true;
			ImageEnergy.color = new Color32(255, 0, 0, 255);

		}	

	}

	void IncreaseThirst()

	{

		if (thirst < maxThirst)

		{

			this.thirst += (thirstIncreaseRate * Time.deltaTime);

			// The bar shows the water that remains; thirst 30 of 100 gives 0.7.
			sliderThirst.value = 1 - (thirst / maxThirst);

			ImageThirst.fillAmount = 1 - (thirst / maxThirst);

		}

		// IsUnderThirst latches after the notification, so it is shown once per rise past half. At
		// exactly half, neither branch changes the flag.
		if (thirst > maxThirst / 2 && !IsUnderThirst)
		{

			this.gameManager.ActivateNotification("Find some water");

			IsUnderThirst = true;

		}

		if (thirst < maxThirst / 2 && IsUnderThirst)

		{

			IsUnderThirst = false;

		}

	}
	
	/// <summary>

	/// Reduces hunger due to food param.

	/// </summary>

	/// <param name="cant">Amount of hunger to remove.</param>

	public void Eat(int cant)

	{

		// Eating more than the current hunger clamps it to 0; for example, eat 30 with hunger 20
		// leaves 0.
		if (this.hunger >= cant)

		{

			this.hunger -= cant;

		}

		else
		{

			this.hunger = 0;

		}

		// A chew sound that is already playing is not restarted.
		if (!Chew.isPlaying)

		{

			Chew.Play();

		}

	}

	/// <summary>

	/// Reduces thirst due to drink param.

	/// </summary>

	/// <param name="cant">Amount of thirst to remove.</param>

	public void Drink(int cant)

	{

		if (this.thirst >= cant)

		{

			this.thirst -= cant;

		}

		else
		{

			this.thirst = 0;

		}

		if (!Swallow.isPlaying)

		{

			Swallow.Play();

		}

	}

	void IncreaseHunger()

	{
		if (this.hunger < maxHunger)

		{

			this.hunger += (this.hungerIncreaseRate * Time.deltaTime);

			sliderHunger.value = 1 - (this.hunger / this.maxHunger);

			this.ImageHunger.fillAmount = 1 - (this.hunger / this.maxHunger);

		}

		if (this.hunger > this.maxHunger / 2 && !IsUnderHunger)
		{

			gameManager.ActivateNotification("Find some food");

			IsUnderHunger = true;

		}

		if (this.hunger < this.maxHunger / 2 && this.IsUnderHunger)
		{

			IsUnderHunger = false;

		}

	}

	void DieOfThirst()

	{

		if (this.thirst >= maxThirst)

		{

			// Thirst drains 1.8 health per second and starvation drains 1.5, so both together
			// remove 3.3 per second.
			this.health -= 1.8f * Time.deltaTime;

			sliderHealth.value = health / 100;

			ImageHealth.fillAmount = health / 100;

		}

	}

	void Starve()

	{

		if (this.hunger >= this.maxHunger)
		{
			this.health -= 1.5f * Time.deltaTime;

			sliderHealth.value = health / 100;

			this.ImageHealth.fillAmount = health / 100;

		}

	}

	void HealthIsZero()

	{

		if (this.health <= 0)

		{

			this.Die();

		}

	}

	public void Sleep()

	{

	}

	void Die()

	{

		this.IsDead = true;

	}

	/// <summary>
	/// Cold stays true for one second, long enough for EvalStatesUI to see it. The caller must run
	/// this through StartCoroutine.
	/// </summary>
	public IEnumerator HaveCold()

	{

		Cold = true;

		yield return new WaitForSeconds(1);

		Cold = false;

	}

}
