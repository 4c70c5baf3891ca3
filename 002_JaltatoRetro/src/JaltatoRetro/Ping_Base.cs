/*
 * Marks a ship as pinging for a fixed number of seconds. The constructor registers the component
 * as a process. Once it is attached, AddToShip sets the flag, and each Update sets it again if it
 * was cleared and adds frame time. Past the duration the component removes itself from the ship,
 * which clears the flag.
 */
using telvaTro.Processes;
using UnityEngine;

namespace JaltatoRetro
{
    public class Ping_Base : ShipLogicComponent, IProcess
    {            
        protected float _duration;
        protected float _lifeTime;

        public Ping_Base(float duration)
        {
            _duration = duration;
            Initialize();
        }

        public bool ignorePause { get { return false; } }

        public void Initialize()
        {
            ApplicationManager.Run(this);
        }

        public void Update()
        {
            if (parentShip == null)
            {
                return;
            }

            if (!parentShip.pinging)
            {
                parentShip.pinging = true;
            }

            // The comparison is strict, so removal happens on the first frame whose total time
            // exceeds _duration.
            _lifeTime += Time.deltaTime;
            if (_lifeTime > _duration)
            {
                Destroy();
            }
        }

        public void Destroy()
        {
            RemoveFromShip(parentShip);
        }

        public override void AddToShip(GenericLogicShip ship)
        {
            base.AddToShip(ship);
            ship.pinging = true;
        }

        public override void RemoveFromShip(GenericLogicShip ship)
        {
            base.RemoveFromShip(ship);
            ship.pinging = false;
        }

        public override string ToString()
        {
            string value = "Ping\n";


            return value;
        }
    }
}
