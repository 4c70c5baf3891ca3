/*
 * Floats a text object upward with a decaying force and fades it, freezing while the game is
 * paused and destroying itself once the force drops below zero.
 */
using UnityEngine;
using JaltatoRetro;

public class TextGoUpAndFadeOut : MonoBehaviour
{
    public Color myColor;
    public Material myMaterial;
    public float force = 1.0f;
    public float damping = 1.0f;
    public float speed = 50;

    void Start()
    {
        // Reading renderer.material gives this object its own material copy, so tint changes touch
        // no other object.
        myMaterial = renderer.material;
        myColor = renderer.material.GetColor("_TintColor");
    }

    void Update()
    {
        if (JaltatoRetroGame.current.paused)
            return;
        transform.Translate(0, force * Time.deltaTime, 0);
        force -= damping * Time.deltaTime;
        // Alpha stays 1 until force falls to 0.5; with default force and damping of 1 the text
        // rises for one second and fades over the last half.
        myColor.a = Mathf.Clamp(force * 2, 0, 1);
        myMaterial.SetColor("_TintColor", myColor);
        myMaterial.SetFloat("_Offset", force * speed);

        if (force < 0)
        {
            Destroy(gameObject);
        }
    }

}
