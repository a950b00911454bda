/*
 * Drives one enemy. On each unpaused frame it steers its NavMeshAgent toward the nearest object
 * its TargetFinder returns, and it strikes that object's Player when within hitDistance. Kill is
 * called from outside: it marks the enemy dead, counts the kill in GameManager, plays a random
 * death clip, hides the body and stops the agent, then destroys the object two seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Enemy : MonoBehaviour {
    public List<AudioClip> dieSounds = new List<AudioClip>();

    [Tooltip("Distance in which the enemy will hit")]
    public float hitDistance = 1.5f;
    private GameManager gameManager;
    private NavMeshAgent navMeshAgent;
    private TargetFinder targetFinder;
    private GameObject closestPlayer;
    public AudioSource audioSource;
    public GameObject graphics;

    private bool isDead;

    void Start() {
        navMeshAgent = GetComponent<NavMeshAgent>();
        targetFinder = GetComponent<TargetFinder>();
        gameManager = FindObjectOfType<GameManager>();
    }


    void Update() {
        if (gameManager.IsGamePaused()) {
            return;
        }
        FollowPlayer();
    }

    private void FollowPlayer() {
        closestPlayer = targetFinder.GetClosest();
        if (closestPlayer != null) {
            navMeshAgent.SetDestination(closestPlayer.transform.position);
            // Distance is checked every frame, so an enemy in range calls Hit once per frame.
            // Player.Hit ignores these calls once lives reach zero.
            if (Vector3.Distance(transform.position, closestPlayer.transform.position) <= hitDistance) {
                Attack(closestPlayer.GetComponent<Player>());
            }
        }
    }

    private void Attack(Player player) {
        if (!isDead) {
            player.Hit();
        }
    }

    public void Kill() {
        // The collider is turned off first so that projectiles stop colliding with this enemy
        // during the two-second delay before Destroy.
        GetComponent<CapsuleCollider>().enabled = false;
        isDead = true;
        gameManager.KillAlien();
        audioSource.PlayOneShot(dieSounds[UnityEngine.Random.Range(0, dieSounds.Count)]);
        graphics.SetActive(false);
        navMeshAgent.isStopped = true;
        navMeshAgent.velocity = Vector3.zero;
        StartCoroutine("Delete");
    }

    IEnumerator Delete() {
        yield return new WaitForSeconds(2);
        this.enabled = false;
        Destroy(gameObject);
    }

    public bool IsDead() {
        return isDead;
    }
}
