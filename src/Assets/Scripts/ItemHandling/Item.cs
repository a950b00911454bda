/*
 * A part that players push to the mothership. It tracks the players inside its trigger and,
 * depending on its type and how many are attached, moves toward the ship at slowSpeed or
 * fastSpeed. Within the ship's repair distance it adds its repair value to the ship and destroys
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Item : MonoBehaviour {
    public enum ItemType { Heavy, Light }
    public ItemType type;
    public float slowSpeed = 5;
    public float fastSpeed = 10;
    public float minimalPlayerProximity = 2;
    private List<GameObject> playersConnected = new List<GameObject>();
    private MotherShip motherShip;
    private NavMeshAgent agent;
    private Vector3 dir;
    bool placed = false;

    void Start() {
        motherShip = FindObjectOfType<GameManager>().GetMotherShip().GetComponent<MotherShip>();
        agent = GetComponent<NavMeshAgent>();

    }

    void Update() {
        switch (type) {
            case ItemType.Heavy:
                // A Heavy item moves only while two players are attached. A Light item moves
                // slowly with one player and fast with two.
                if (playersConnected.Count == 2) {
                    MoveTowardsMotherShip(slowSpeed);
                }
                break;
            case ItemType.Light:
                if (playersConnected.Count == 1) {
                    MoveTowardsMotherShip(slowSpeed);
                }
                else if (playersConnected.Count == 2) {
                    MoveTowardsMotherShip(fastSpeed);
                }
                break;

        }
        CheckMotherShipProximity();
        // Walking backwards lets RemoveAt drop dead players without skipping the next entry.
        // Removal comes after movement, so a player who died this frame still counts for that
        // frame.
        for (int i = playersConnected.Count - 1; i >= 0; i--) {
            if (playersConnected[i].GetComponent<Player>().IsAlive() == false) {
                playersConnected.RemoveAt(i);
            }
        }
    }

    private void CheckMotherShipProximity() {
        // The placed flag stops a second PlaceItem call before Destroy takes effect. A Heavy item
        // is worth 2 repairs and a Light item 1.
        if (!placed && Vector3.Distance(transform.position, motherShip.transform.position) < motherShip.GetRepairDistance()) {
            motherShip.PlaceItem(type == ItemType.Heavy ? 2 : 1);
            placed = true;
            Remove();
            Debug.Log("Placing");
        }

    }

    private void Remove() {
        this.enabled = false;
        Destroy(this.gameObject);
    }

    private void MoveTowardsMotherShip(float speed) {
        // The destination is a point speed units ahead along the straight line to the ship,
        // recomputed each frame. With slowSpeed 5 it lies 5 units ahead.
        dir = motherShip.transform.position - transform.position;
        dir.Normalize();
        dir *= speed;
        agent.SetDestination(transform.position + dir);

    }
    void OnTriggerEnter(Collider collider) {
        if (collider.transform.tag == "Player") {
            if (!playersConnected.Contains(collider.gameObject)) {
                playersConnected.Add(collider.gameObject);
                Debug.Log("Adding player");
            }
        }
    }
    void OnTriggerExit(Collider collider) {
        if (collider.transform.tag == "Player") {
            if (playersConnected.Contains(collider.gameObject)) {
                playersConnected.Remove(collider.gameObject);
            }
        }
        Debug.Log("Remove player");

    }


}
