/*
 * Controls one of two players. On each unpaused frame, a living player moves with its own input
 * axes, faces its movement direction, and fires a projectile at the nearest target its
 * TargetFinder returns; it then waits reloadSpeed seconds before it can fire again. Enemies call
 * Hit. When lives reach zero, the player plays its death clip and animation, tells GameManager,
 * and loses its Player tag. A Text shows "1/1" when ready and "0/1" while reloading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
    public enum Player_number { one, two };
    public float speed = 6.0f;
    public int lives = 1;
    private GameManager gameManager;
    public Transform shootingPoint;
    public float reloadSpeed = 1.5f;
    private bool canShoot = true;
    public GameObject projectile;
    public Transform projectileHolder;
    public Player_number playerNumber;

    private Vector3 moveDirection = Vector3.zero;
    private TargetFinder targetFinder;
    private CharacterController characterController;
    public Animator animator;
    public Text text;
    public AudioSource audioSource;
    public AudioClip fireSound;
    public AudioClip dieSound;


    void Start() {
        characterController = GetComponent<CharacterController>();
        targetFinder = GetComponent<TargetFinder>();
        gameManager = FindObjectOfType<GameManager>();
        UpdateText();
    }

    void Update() {
        if (gameManager.IsGamePaused()) {
            return;
        }
        if (IsAlive()) {
            Move();
            if (canShoot && IsShootDown()) {
                Shoot();
            }
        }
    }

    private void Move() {
        if (playerNumber == Player_number.one) {
            moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        }
        else if (playerNumber == Player_number.two) {
            moveDirection = new Vector3(Input.GetAxis("Horizontal_2"), 0, Input.GetAxis("Vertical_2"));
        }
        transform.LookAt(transform.position + moveDirection);
        // Each axis gives a value from -1 to 1. With speed 6 and a 0.02 s frame, a full push on
        // one axis moves the player 0.12 units.
        moveDirection *= speed;
        animator.SetBool("isRunning", moveDirection.magnitude > 0);
        characterController.Move(moveDirection * Time.deltaTime);
    }

    private void Shoot() {
        Debug.Log("Bang!");
        GameObject closest = targetFinder.GetClosest();
        // When no target exists there is no shot, sound or reload, so canShoot stays true.
        if (closest != null) {
            audioSource.PlayOneShot(fireSound);

            UpdateText();
            // The projectile spawns at the shooting point's x and z but at a fixed height of 2,
            // parented under projectileHolder.
            GameObject proj = Instantiate(projectile,new Vector3(shootingPoint.transform.position.x, 2, shootingPoint.transform.position.z), transform.rotation, projectileHolder);
            proj.GetComponent<Projectile>().SetTarget(closest);
            canShoot = false;
            StartCoroutine("Reload");
        }
    }

    IEnumerator Reload() {
        UpdateText();
        yield return new WaitForSeconds(reloadSpeed);
        canShoot = true;
        Debug.Log("Player " + playerNumber + " can shoot");
        UpdateText();

    }
    private bool IsShootDown() {
        // GetAxis must return exactly 1, so only a full press fires.
        return ((playerNumber == Player_number.one) && Input.GetAxis("Fire1") == 1) || ((playerNumber == Player_number.two) && Input.GetAxis("Fire2") == 1);
    }

    public void Hit() {
        if (IsAlive()) {
            Debug.Log("Hit");
            lives -= 1;
            if (!IsAlive()) {
                Death();
            }
        }
    }

    private void Death() {
        audioSource.PlayOneShot(dieSound);
        Debug.Log("Kill " + playerNumber);
        animator.SetBool("isDead", true);
        FindObjectOfType<GameManager>().KillPlayer();
        // Clearing the tag removes the dead player from tag searches and from Item's "Player"
        // trigger checks.
        transform.tag = "Untagged";
    }

    public bool IsAlive() {
        return lives > 0;
    }

    private void UpdateText() {
        text.text = (canShoot ? "1" : "0") + "/1";
    }
}
