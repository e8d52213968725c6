using UnityEngine;

/// <summary>
/// Spawns its enemy prefab near itself, one every SpawnInterval seconds, up to MaxEnemies alive.
/// </summary>
public class EnemyGenerator : MonoBehaviour
{
    public GameObject EnemyPrefab;
    public int MaxEnemies = 2;
    public float SpawnRadius = 5f;
    public float SpawnInterval = 5f;

    public int CurrentEnemies;
    private float spawnTimer;

    void Start()
    {
        // The first enemy comes at once.
        spawnTimer = SpawnInterval;
    }

    void Update()
    {
        spawnTimer += Time.deltaTime;
        if (CurrentEnemies < MaxEnemies && spawnTimer >= SpawnInterval)
        {
            SpawnEnemy();
            spawnTimer = 0f;
        }
    }

    private void SpawnEnemy()
    {
        Vector3 offset = Random.insideUnitSphere * SpawnRadius;
        offset.y = 0f;
        var enemy = Instantiate(EnemyPrefab, transform.position + offset, Quaternion.identity);
        enemy.GetComponent<Mutant>().ParentEnemyGenerator = this;
        CurrentEnemies++;
    }

    /// <summary>
    /// Called once by a dying enemy, so a new one can take its place.
    /// </summary>
    public void DecreaseEnemies()
    {
        CurrentEnemies--;
    }
}
