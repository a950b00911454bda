/*
 * Tracks repairs to the ship, shows "repairs/neededRepairs" in a Text, and activates the phase
 * object matching the current repair count. Reaching neededRepairs tells GameManager that the ship
 * is finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MotherShip : MonoBehaviour
{
    public float repairDistance = 7;
    public int neededRepairs = 4;
    public List<GameObject> phases = new List<GameObject>();
    private int repairs = 0;
    public Text text;

    void Start()
    {
        SetText();
    }

    public void PlaceItem(int amount) {
        phases[repairs].SetActive(false);
        repairs += IsRepaired() ? 0 : amount;
        // Clamping keeps the index inside phases. For example, with five phases and repairs at 3,
        // a Heavy item (2) gives 5, which is clamped to 4. That also meets neededRepairs 4 and
        // ends the game.
        if (repairs >= phases.Count) {
            repairs = phases.Count - 1;
        }
        phases[repairs].SetActive(true);
        Debug.Log("Repaired");
        SetText();
        if (IsRepaired()) {
            FindObjectOfType<GameManager>().FinishShip();
        }
    }

    void OnTriggerEnter(Collider collider) {
        if (collider.tag == "Item") {
            Debug.Log(collider);
        }
    }

    public float GetRepairDistance() {
        return repairDistance;
    }

    public bool IsRepaired() {
        return repairs >= neededRepairs;
    }

    private void SetText() {
        text.text = repairs + "/" + neededRepairs;
    }

    public int GetRepairs() {
        return repairs;
    }

    public int GetMaxRepairs() {
        return neededRepairs;
    }
}
