/*
 * Restarts every listed particle system on a fixed-step counter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace AudioVisualizer
{
    public class ParticleController: MonoBehaviour
    {
        public List<ParticleSystem> particleSystems;
        public int updateRate;
        private int updateCounter = 0;

        void FixedUpdate()
        {
            updateCounter++;
            // Play fires once the counter exceeds updateRate, so an updateRate of 4 triggers every
            // fifth FixedUpdate.
            if (updateCounter > updateRate)
            {
                foreach (var particleSystem in particleSystems)
                {
                    particleSystem.Play();
                }
                updateCounter = 0;
            }
        }
    }
}
