/*
 * Unity entry point: Awake initializes ApplicationManager, and LateUpdate advances it once per
 * frame after all Update calls.
 */
using UnityEngine;


public class ApplicationScript : MonoBehaviour
{
    public ApplicationScript() { }

    #region Awake / Update

    public void Awake()
    {
		ApplicationManager.Initialize();
    }

    public void LateUpdate()
    {
        ApplicationManager.Update();
    }

    #endregion

}
