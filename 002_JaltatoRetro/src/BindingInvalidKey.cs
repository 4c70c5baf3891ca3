/*
 * Callback signature that takes one Unity KeyCode and returns nothing.
 */
using UnityEngine;

public delegate void BindingInvalidKey (KeyCode key);
