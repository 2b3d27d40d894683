using UnityEngine;

public class ParticleIngoreTimeScale : MonoBehaviour
{

    public bool IsIngoreTimeScale = false;

    double lastTime;

    ParticleSystem particle;

    void Awake()
    {

        particle = GetComponent<ParticleSystem>();
    }


    void Start()
    {
        lastTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        if (IsIngoreTimeScale)
        {
            // Real elapsed time, so the system keeps advancing while Time.timeScale is zero or
            // small.
            float lDeltaTime = Time.realtimeSinceStartup - (float)lastTime;
            particle.Simulate(lDeltaTime, true, false);
        }
        // Kept current while the flag is off too, so switching it on does not simulate the gap.
        lastTime = Time.realtimeSinceStartup;
    }
}
