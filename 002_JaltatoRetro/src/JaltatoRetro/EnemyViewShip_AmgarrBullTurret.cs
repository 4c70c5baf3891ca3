/*
 * Animates a bull turret from its logic's current state. In PLAYER_IN_AREA the head tracks the
 * player. In PLAYER_IN_AREA_1 a timer drives a cycle of trembling in place, lunging left and
 * easing back. In any other state, the ship's current position is stored as the anchor that the
 * cycle trembles around and returns to.
 */
using UnityEngine;
using System;

namespace JaltatoRetro
{
    public class EnemyViewShip_AmgarrBullTurret : EnemyViewShip
    {
        protected Transform _head;
        protected Transform _headTurret;

        protected Vector3 _originalPosition;
        protected float _trembleCount;

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();

            this._head = this._shipGameObject.transform.FindChild("shipPartsContainer/hull/head");
            this._headTurret = this._head.transform.FindChild("hturret");

        }

        public override void Update()
        {
            base.Update();

            if (PlayerViewShip.current.shipGameObject == null)
            {
                // player ship dont found.
                return;
            }

            this._head.transform.localPosition = new Vector3(0, 4, 0);

            StateScriptableObjectState actual = (StateScriptableObjectState)this._logic.StateManager.Current;

            if (actual.Def.ID == "PLAYER_IN_AREA")
            {
                Quaternion wantedRotation = Quaternion.LookRotation(PlayerViewShip.current.shipGameObject.transform.position - this._head.transform.position);

                this._head.transform.rotation = Quaternion.Slerp(this._head.transform.rotation, wantedRotation, Time.deltaTime * 3);

                this._headTurret.transform.localRotation = Quaternion.Euler(270, 180, 0);
            }

            if (actual.Def.ID == "PLAYER_IN_AREA_1")
            {
                // The timer cycle runs as follows: from 0 to 1.5 seconds the ship trembles with
                // growing strength, and from 1.5 to 2.5 it lunges toward a point 200 units left of
                // the anchor. The timer then jumps to -5, so for the next 5 seconds the ship eases
                // back toward the anchor before trembling again.
                this._trembleCount += Time.deltaTime;

                if(this._trembleCount < 1.5)
                {
                    if(this._trembleCount >= 0.0f)
                    {
                        // The integer overload of Random.Range excludes its upper bound, so each
                        // offset is -1 or 0 times the timer; at 1.0 seconds the ship sits at the
                        // anchor or one unit off on X, Z or both.
                        this._shipGameObject.transform.position = this._originalPosition + new Vector3(UnityEngine.Random.Range(-1,1) * this._trembleCount, 0, UnityEngine.Random.Range(-1,1) * this._trembleCount);
                    }
                    else
                    {
                        this._shipGameObject.transform.position = Vector3.Lerp(this._shipGameObject.transform.position, this._originalPosition, 0.8f * Time.deltaTime);
                    }
                }
                else
                {
                    if(this._trembleCount < 2.5)
                    {
                        // Lerp by 0.8 times deltaTime moves about 1.3 percent of the remaining
                        // distance per frame at 60 frames a second, so over the one-second window
                        // the ship covers roughly 55 percent of the way, about 110 units.
                        this._shipGameObject.transform.position = Vector3.Lerp(this._shipGameObject.transform.position, this._originalPosition + Vector3.left * 200f,  0.8f * Time.deltaTime);
                    }
                    else
                    {
                        this._trembleCount = -5f;
                    }
                }

            }
            else
            {
                // This is updated every frame outside PLAYER_IN_AREA_1, so the cycle centres on
                // where the ship was just before it entered that state.
                this._originalPosition = this._shipGameObject.transform.position;
            }
        }

        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }

        protected override void hCollisionEnterWithBullet(Bullet otherCollidableBullet)
        {
            base.hCollisionEnterWithBullet(otherCollidableBullet);
        }
    }
}
