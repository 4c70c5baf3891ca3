/*
 * Fades and moves the object named "Plane" for about 3.14 seconds, then loads the "Intro" level.
 */
using UnityEngine;

public class LogoScript : MonoBehaviour
{

    private GameObject logo;

    private float time;

    private Vector3 originalPosition;
	// Use this for initialization
    void Start()
    {
        logo = GameObject.Find("Plane");

        originalPosition = logo.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // sin(time) rises to 1 at about 1.57 s and falls near 0 by 3.14 s; alpha is half of it, at
        // most 0.5, and the logo moves up to 2 units along z.
        float opacity = Mathf.Sin(time);
        
        Color logoColor = new Color(.5f, .5f, .5f, opacity / 2);

        logo.renderer.material.SetColor("_TintColor", logoColor);

        logo.transform.position = new Vector3(originalPosition.x, originalPosition.y, originalPosition.z + opacity * 2);

        if (this.time > 3.14f)
        {
            Application.LoadLevel("Intro");
        }
    }
}
