// Stand-in for the Realistic Car Controller package (RCC_Scripts): a small working car driven by the
// on-screen axes, and the helper that adds a set-up AudioSource on a child object.
using CnControls;
using UnityEngine;

namespace RCC_Scripts
{
    public class RCCCarControllerV2 : MonoBehaviour
    {
        public bool engineRunning = true;
        public float maxspeed = 80;      // km/h
        public float acceleration = 5;   // m/s per second at full throttle
        public float brakeForce = 10;    // m/s per second at full brake
        public float steerSpeed = 45;    // degrees per second at full lock and full speed
        public float speed;              // km/h
        public float engineRPM;
        Rigidbody body;

        public void KillOrStartEngine()
        {
            engineRunning = !engineRunning;
        }

        void Update()
        {
            if (body == null) body = GetComponent<Rigidbody>();
            if (body == null) return;
            float dt = Time.deltaTime, max = maxspeed / 3.6f;
            float forward = Vector3.Dot(body.velocity, transform.forward);
            float throttle = engineRunning ? CnInputManager.GetAxis("Vertical") : 0;
            forward = Mathf.Clamp(forward + throttle * acceleration * dt, -max, max);
            if (throttle == 0 || CnInputManager.GetAxis("Jump") > 0)
            {
                float slow = (throttle == 0 ? 1 : 0) + CnInputManager.GetAxis("Jump") * brakeForce;
                forward = Mathf.MoveTowards(forward, 0, slow * dt);
            }
            transform.Rotate(0, CnInputManager.GetAxis("Horizontal") * steerSpeed * dt * forward / Mathf.Max(max, 0.01f), 0);
            body.velocity = transform.forward * forward + Vector3.up * body.velocity.y;
            speed = body.velocity.magnitude * 3.6f;
            engineRPM = engineRunning ? 800 + 6200 * Mathf.Clamp01(speed / Mathf.Max(maxspeed, 1)) : 0;
        }
    }

    public static class RCCCreateAudioSource
    {
        public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance,
            float audioVolume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
        {
            GameObject child = new GameObject(audioName);
            child.transform.SetParent(go.transform, false);
            AudioSource source = child.AddComponent<AudioSource>();
            source.clip = audioClip;
            source.loop = loop;
            source.volume = audioVolume;
            source.minDistance = minDistance;
            source.maxDistance = maxDistance;
            if (playNow) source.Play();
            if (destroyAfterFinished && audioClip != null) Object.Destroy(child, audioClip.length);
            return source;
        }
    }
}
