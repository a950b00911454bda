using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    float time = 0;
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        // Zero delay means the first tick shows 1 immediately, then the count rises once per
        // second.
        InvokeRepeating("IncreaseTimer", 0.0f, 1f);
    }

    private void IncreaseTimer() {
        time += 1;
        text.text = time.ToString();
    }
}
