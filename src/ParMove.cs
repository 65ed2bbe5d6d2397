/*
 * Pulls a particle system's live particles toward a RectTransform target every frame, by reading
 * them out, easing each position toward the simulation-space origin, and writing them back.
 * SetTarget makes that origin the target by switching to a custom simulation space. Awake must run
 * first, because Play and SetTarget use the cached system.
 */
using UnityEngine;

[RequireComponent (typeof (ParticleSystem))]
public class ParMove : MonoBehaviour {
    public float speed = 0.1f;
    ParticleSystem par;
    ParticleSystem.Particle[] arrPar;
    int arrCount;
    public RectTransform target;

    void Awake () {
        par = GetComponent<ParticleSystem> ();
        // The buffer is sized once to the particle cap, so GetParticles can copy out every live
        // particle without a new array each frame.
        arrPar = new ParticleSystem.Particle[par.main.maxParticles];
    }
    void Update () {

        if (target && par && par.isPlaying) {
            arrCount = par.GetParticles (arrPar);
            Vector3 _pos = Vector3.zero;
            for (int i = 0; i < arrCount; i++) {
                // Each frame a particle moves the fraction speed of its remaining distance. With
                // 0.1, a particle 10 units away ends up 9, then 8.1 units away.
                arrPar[i].position = Vector3.Lerp (arrPar[i].position, _pos, speed);
            }

            par.SetParticles (arrPar, arrCount);
        }
    }

    public void Play () {
        if (par.isStopped) {
            par.Play (true);
        }
    }

    public void SetTarget (RectTransform transform) {
        target = transform;
        ParticleSystem.MainModule main = par.main;
        main.simulationSpace = ParticleSystemSimulationSpace.Custom;
        main.customSimulationSpace = transform;
    }

    public void Play (RectTransform transform) {
        SetTarget (transform);
        Play ();
    }
}
