/*
 * Lets the player sleep at a shelter: while a Player-tagged collider stays in the trigger at
 * night, the child sprite turns white and E or the R button starts GameActions.EndDay as a
 * coroutine, while by day the same input shows a notice instead. Start finds the objects tagged
 * Sun and GameManager and reads both CycleDayNight and GameActions from the Sun, so both must live
 * there.
 */
using System;
using UnityEngine;

public class BtnShelterSleep : MonoBehaviour
{
    public GameObject Sun;
    public CycleDayNight CycleDayNightSC;
    public GameActions GameActionsSC;
    public GameObject GOGameManager;
    public GameManager GameManager;

    SpriteRenderer SpriteRenderer;

    void Start()
    {
        Sun = GameObject.FindGameObjectWithTag("Sun");
        GOGameManager = GameObject.FindGameObjectWithTag("GameManager");

        CycleDayNightSC = Sun.GetComponent<CycleDayNight>();
        GameActionsSC = Sun.GetComponent<GameActions>();
        GameManager = GOGameManager.GetComponent<GameManager>();

        SpriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
        SpriteRenderer.color = Color.gray;
    }

    public void BtnActionSleep()
    {
        if (!CycleDayNightSC.isDay)
        {
            StartCoroutine(GameActionsSC.EndDay());
        }
        else
        {
            GameManager.ActivateNotification("It's still early");
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (!other.tag.Equals("Player"))
            return;

        // While sleeping, the highlight and input are skipped, so EndDay is not started again.
        if (GameActionsSC.IsSleeping)
        {
            return;
        }

        if(!CycleDayNightSC.isDay)
        {
            SpriteRenderer.color = Color.white;
        }

        if (Input.GetKey(KeyCode.E) || Input.GetButton("R"))
        {
            BtnActionSleep();
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (!other.tag.Equals("Player"))
            return;

        SpriteRenderer.color = Color.gray;
    }
}
