/*
 * Runs an intro sequence in stages. This object slides left at xVel until its x passes -28. Then
 * COSO's z scale shrinks at yVel to zero. After timeWait seconds it sets done, resets the camera
 * rotation and starts the Stelline emitter. Once done, it keeps the ColorReductionEffect's FPS cap
 * on, and TextMagic starts typing.
 */
using UnityEngine;

public class PrillaCoso : MonoBehaviour
{
    public float xVel;
    public float yVel;
    public bool done = false;

    private bool doneTmp = false;
    private float myX;
    private float myYScale;

    private ColorReductionEffect colorReductionEffect;

    private GameObject coso;

    private float elapsed;
    private float timeWait = 1f;
// Use this for initialization
    void Start ()
    {
        colorReductionEffect = Camera.main.GetComponent<ColorReductionEffect>();
        coso = GameObject.Find("COSO");
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (done)
        {
            if (!colorReductionEffect.CapFPS)
            { 
                colorReductionEffect.CapFPS = true;
            }

            return;
        }
        // myX holds the previous frame's x (0 at first), so the slide stops one frame after x
        // passes -28.
        if (myX > -28)
        {
            myX = transform.position.x - xVel * Time.deltaTime;
            transform.position = new Vector3(myX, transform.position.y, transform.position.z);
        }
        else
        {
            myYScale = coso.transform.localScale.z - yVel * Time.deltaTime;
            coso.transform.localScale = new Vector3(
                coso.transform.localScale.x, 
                coso.transform.localScale.y,
                myYScale);

            if (myYScale <= 0)
            {
                doneTmp = true;
                // All axes are zeroed, and doneTmp stays set, so the wait keeps counting on later
                // frames.
                coso.transform.localScale = new Vector3(0, 0, 0);
            }
            if (doneTmp)
            {
                elapsed += Time.deltaTime;
                if (elapsed > timeWait)
                {
                    done = true;
                    Camera.main.transform.localEulerAngles = new Vector3(0, 0, 0);
                    GameObject.Find("Stelline").particleEmitter.emit = true;

                }
            }
        }
	}
}
