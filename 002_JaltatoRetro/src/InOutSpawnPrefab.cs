/*
 * Stages a ship's entrance or exit. On start it hides the ship and turns on ghost mode. Once the
 * object's CPUMover is found and a random delay has passed, it attaches an effect prefab and runs
 * timers from that frame. Four one-shot events (remove the effect, show the ship, end ghost mode,
 * ghost again) each fire once behind their own flag and bump a shared counter. When all four have
 * fired, the component destroys itself and, if configured, the ship too.
 */
using UnityEngine;
using System;
using System.Globalization;

public class InOutSpawnPrefab : InOutScript {
    private float elapsed;
    private float elapsedStart;
    private const String PREFAB_NAME = "PrefabName";
    private const String RANDOM_DELAY = "RandomDelay";
    private const String PREFAB_TIMEOUT = "PrefabTime";
    private const String INVISIBLE_TIMEOUT = "InvisibleTime";
    private const String SHUTDOWN_MOVER = "ShutdownMover";
    private const String GHOST_TIMEOUT = "GhostTime";
    private const String REGHOST_TIMEOUT = "ReGhostTime";
    private const String DESTROY_ON_END = "DestroyOnEnd";

    private String prefabName;
    private float prefabTimeout;
    private float ghostTimeout;
    private float reGhostTimeout;
    private float invisibleTimeout;
    private float randomDelay;
    private GameObject inOutPrefab;
    private MeshRenderer rnd;
    private bool rendSet = false;
    private bool prefabSet = false;
    private bool ghostSet = false;
    private bool reGhostSet = false;
    private bool destroyOnEnd = false;
    private bool shutDownMover = false;
    private bool firstTime = true;
    private CPUMover myMover;
    /// <summary>
    /// Counts fired events; reaching 4 ends the sequence.
    /// </summary>
    private int t = 0;
    

    public override void Start() {
        base.Start();
        prefabName = GetParam(PREFAB_NAME, "idle");
        randomDelay = (float)Convert.ToDouble(GetParam(RANDOM_DELAY, "0"), CultureInfo.InvariantCulture);
        destroyOnEnd = GetParam(DESTROY_ON_END, "false") == "true";
        shutDownMover = GetParam(SHUTDOWN_MOVER, "true") == "true";

        // The parameter is only an upper bound: a value of 2 yields an actual delay anywhere
        // between 0 and 2 seconds.
        randomDelay = UnityEngine.Random.Range(0f, randomDelay);
        prefabTimeout = (float)Convert.ToDouble(GetParam(PREFAB_TIMEOUT, "1"), CultureInfo.InvariantCulture);
        ghostTimeout = (float)Convert.ToDouble(GetParam(GHOST_TIMEOUT, "1"), CultureInfo.InvariantCulture);
        reGhostTimeout = (float)Convert.ToDouble(GetParam(REGHOST_TIMEOUT, "-1"), CultureInfo.InvariantCulture);
        // The default is the field's current value, 0 here, so without the parameter the ship
        // shows on the first frame after the delay.
        invisibleTimeout = (float)Convert.ToDouble(GetParam(INVISIBLE_TIMEOUT, invisibleTimeout.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);

        this.shipView.hideShip();
        this.shipView.logic.ghostMode = true;
    }

    public override void Update() {
        // Until a CPUMover exists, nothing runs and the delay does not start counting.
        if (myMover == null) {
            myMover = this.gameObject.GetComponent<CPUMover>();
            if (myMover == null) return;
            if (shutDownMover) myMover.enabled = false;
        }

        if (elapsedStart < randomDelay) { elapsedStart += Time.deltaTime;  return; }

        if (firstTime) {
            // elapsed stays 0 on this frame, so any event with timeout 0 fires in the same frame
            // the effect is created.
            elapsed = 0;
            if (MobileDetailController.instance().isMobile) {
                var name = "SpecialEffects/" + prefabName;
                inOutPrefab = JaltatoRetro.ResourcesManager.Self.LoadCommonPrefab_PlatformDependent(name);
            } else {                
                inOutPrefab = JaltatoRetro.ResourcesManager.Self.LoadSpecialEffectPrefab(prefabName);
            }
            if(inOutPrefab != null) {
                inOutPrefab.transform.parent = this.transform;
                inOutPrefab.transform.localPosition = Vector3.zero;                
            }
            else 
                Debug.LogWarning(prefabName + " prefab InOutSpawn not found");
        } else elapsed += Time.deltaTime;
        firstTime = false;        
 
        // remove the effect prefab
        if (elapsed >= prefabTimeout && !prefabSet) {
            GameObject.Destroy(inOutPrefab);
            prefabSet = true;
            t++;
        }

        // show the ship
        if (elapsed >= invisibleTimeout && !rendSet) {
            shipView.showShip();
            rendSet = true;
            // The mover is re-enabled whether or not it was shut down.
            myMover.enabled = true;
            t++;
        }

        // not ghost anymore
        if (elapsed >= ghostTimeout && !ghostSet) {
            this.shipView.logic.ghostMode = false;                                    
            ghostSet = true;
            t++;
        }
        
        // ghost again
        if (elapsed >= reGhostTimeout && !reGhostSet) {
            // With the default of -1, this block runs on the first timed frame and sets only the
            // flag, so the counter can still reach 4.
            if(reGhostTimeout != -1f)
                this.shipView.logic.ghostMode = true;
            reGhostSet = true;
            t++;
        }

        // Destroy this
        if (t == 4) {
            if(destroyOnEnd) 
                shipView.Destroy();
            GameObject.Destroy(this);
        }
    }
}
