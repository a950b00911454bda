/*
 * Spawns enemies as children of this object. Every spawnClocker seconds it instantiates a random
 * prefab from spawnables at a random spawn point. It stops the repeating call while GameManager
 * reports the game paused and restarts it once play resumes.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyHandler : MonoBehaviour {
    public List<Transform> spawnPoints = new List<Transform>();

    [Tooltip("How often to spawn an enemy (seconds)")]
    public int spawnClocker = 3;
    public List<GameObject> spawnables = new List<GameObject>();
    private bool spawning = true;
    private GameManager gameManager;
    // Start is called before the first frame update
    void Start() {
        gameManager = FindObjectOfType<GameManager>();
        InvokeRepeating("SpawnOne", spawnClocker, spawnClocker);
    }

    /// <summary>
    /// The spawning flag makes Disable and Enable idempotent, so calling them from Update every
    /// frame does not cancel or restart the timer again. After a resume, the first spawn still
    /// waits a full interval.
    /// </summary>
    private void Disable() {
        if (spawning) {
            CancelInvoke();
            spawning = false;
        }
    }

    private void Enable() {
        if (!spawning) {
            InvokeRepeating("SpawnOne", spawnClocker, spawnClocker);
            spawning = true;
        }

    }

    void Update() {
        if (gameManager.IsGamePaused()) {
            Disable();
            return;
        }
        Enable();
    }

    void SpawnOne() {

        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Count - 1.
        int index_spawnPoints = Random.Range(0, spawnPoints.Count);
        var spawnPoint = spawnPoints[index_spawnPoints];

        int index_spawnables = Random.Range(0, spawnables.Count);
        var spawn = spawnables[index_spawnables];

        Instantiate(spawn, spawnPoint.position, spawnPoint.rotation, transform);
    }

    void SpawnAll() {
        for (int i = 0; i < spawnPoints.Count; i++) {
            int index = Random.Range(0, spawnables.Count);
            Instantiate(spawnables[index], spawnPoints[i].position, spawnPoints[i].rotation, transform);
        }
    }
}
