/*
 * Returns the object with targetTag that lies nearest to this object, or null when there is none.
 * An unset tag is replaced with an empty string at Start.
 */
using UnityEngine;

public class TargetFinder : MonoBehaviour
{
    public string targetTag;
    private GameObject closest;

    void Start() {
        if (targetTag == null) {
            targetTag = "";
        }
    }

    public GameObject GetClosest() {
        GameObject closest = null;
        float closestDist = Mathf.Infinity;
        foreach (GameObject go in GameObject.FindGameObjectsWithTag(targetTag)) {
            float dist = Vector3.Distance(this.transform.position, go.transform.position);
            if (closest == null) {
                closest = go;
                closestDist = dist;
            }

            else if (dist < closestDist) {
                closest = go;
                closestDist = dist;
            }
        }
        return closest;
    }
}
