/*
 * Fires each listed particle emitter once, at its own delay after the component starts. Start
 * turns off continuous emission on every emitter, clears the done flags and starts the clock.
 * Update then adds frame time and emits each step whose delay has passed. start() alone restarts
 * the clock without clearing done flags, so finished steps stay finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PStep
{
    public float delayTime;

    public ParticleEmitter emitter;

    public bool done = false;
}

public class DelayedParticlesManager : MonoBehaviour
{
    public List<PStep> emitters;

    protected bool started;
    protected float elapsed;
    
	// Use this for initialization
	void Start () {
        try
        {
            if (emitters != null)
            {
                foreach (PStep ps in emitters)
                {
                    if (ps.emitter != null)
                    {
                        // With continuous emission off, the only particles come from the single
                        // Emit call in Update.
                        ps.emitter.emit = false;
                    }
                }
            }

            resetAndStart();
        } catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }
	
	// Update is called once per frame
	void Update () {
	    if (started)
	    {
	        elapsed += Time.deltaTime;
            for(int i = 0; i < emitters.Count; i++)
            {
                PStep st = emitters[i];
                // For a step with delayTime 0.5, the first frame where elapsed reaches 0.5 emits;
                // done then blocks any repeat.
                if (
                    st != null && st.emitter != null &&
                    !st.done && st.delayTime <= elapsed
                    )
                {
                    st.emitter.Emit();
                    st.done = true;
                }
            }
	    }
	}

    protected void resetAndStart()
    {
        try
        {
            foreach (PStep ps in emitters)
            {
                ps.done = false;
            }

            start();
        }
        catch (Exception)
        {

        }
    }

    public void start()
    {
        elapsed = 0;
        started = true;
    }
}
