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
            lastTime = Time.realtimeSinceStartup;
        }
    }
}
