// Stand-in for the MilkShake camera shake package: a Shaker moves its own transform by a random
// offset scaled by the strength of the shakes that it plays, each fading in and out over a time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MilkShake
{
    public class ShakePreset : ScriptableObject
    {
        public float strength = 1;
    }

    public class ShakeInstance
    {
        internal float strength, level = 1, rate;
        internal bool remove;

        // Fades in from where it stands to full over fadeTime.
        public void Start(float fadeTime) => rate = 1 / fadeTime;

        // Fades out over fadeTime (0: at once); the Shaker drops it once it is out when asked.
        public void Stop(float fadeTime, bool removeWhenStopped = false)
        {
            rate = -1 / fadeTime;
            remove = removeWhenStopped;
        }
    }

    public class Shaker : MonoBehaviour
    {
        private readonly List<ShakeInstance> instances = new List<ShakeInstance>();
        private Vector3 offset;

        // Plays at once.
        public ShakeInstance Shake(ShakePreset preset)
        {
            var instance = new ShakeInstance { strength = preset.strength };
            instances.Add(instance);
            return instance;
        }

        private void Update()
        {
            float strength = 0;
            foreach (var instance in instances.ToArray())
            {
                instance.level = Math.Clamp(instance.level + instance.rate * Time.deltaTime, 0, 1);
                if (instance.remove && instance.level == 0) instances.Remove(instance);
                strength += instance.level * instance.strength;
            }
            transform.position -= offset;
            offset = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0) * strength;
            transform.position += offset;
        }
    }
}
