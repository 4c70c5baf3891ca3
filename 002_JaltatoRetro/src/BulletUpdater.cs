using UnityEngine;

/// <summary>
/// Drives the update of a pooled bullet while the game is not paused
/// </summary>
public class BulletUpdater : MonoBehaviour {
    public JaltatoRetro.Bullet bullet;
    public int chunkID;

    void Update() {
        // Pausing stops every bullet's movement, lifetime and wobble, because all of them run from
        // here.
        if (JaltatoRetro.JaltatoRetroGame.current.paused) {
            return;
        }
        bullet.Update();
    }
}
