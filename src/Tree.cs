/*
 * Runs a choppable tree. Damage lowers Health, and the first time Health reaches zero or below,
 * the tree plays its sound and stops being kinematic so physics topples it. After 18 seconds it
 * spawns LogsNumber logs and removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tree : MonoBehaviour
{

    private new Rigidbody rigidbody;
    private AudioSource audioSource;

    private bool died = false;

    public int Health = 0;

    public GameObject log;
    public int LogsNumber = 3;

    void Start()
    {
        rigidbody = GetComponent<Rigidbody>();
        audioSource = GetComponent<AudioSource>();
    }

    void Die()
    {
        died = true;
    }

    public void ReduceHealth(int healtPoints)
    {
        Health -= healtPoints;

        VerifieDead();

    }

    void VerifieDead()
    {
        // The died flag keeps later hits from starting the fall and log spawning again.
        if (Health <= 0 && died == false)
        {

            Die();
            FallTree();
            StartCoroutine(CraftTree());
        }
    }

    void FallTree()
    {
        audioSource.Play();
        this.rigidbody.isKinematic = false;
    }

    IEnumerator CraftTree()
    {
        yield return new WaitForSeconds(18);
        for (int p = 0; p < LogsNumber; p++)
        {
            // Logs are spaced one unit apart along x, two units above the tree.
            Instantiate(log, new Vector3(transform.position.x + p, transform.position.y + 2, transform.position.z), Quaternion.identity);
        }

        Destroy(this.gameObject);
    }
}
