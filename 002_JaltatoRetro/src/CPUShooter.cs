/*
 * Makes a CPU-controlled ship fire through its ship view on every unpaused frame that passes an
 * overridable position check. On the first updates it looks for a CPUMover on the same object and,
 * if that mover's formation sets ShooterRandomDelay, gives the view a random shooter delay. The
 * ship's 2D position is sampled only once per configured interval, and the x/z pair is handed to
 * Check before firing.
 */
using UnityEngine;



public class CPUShooter : ShipScript {
	
	protected float _alternator=0;
    protected CPUMover _myMover;

    protected Vector3 _lastMoveVector = Vector3.zero;
    protected Vector3 _lastMoveDirection = Vector3.one;

    protected static Rect _enemyBulletFireArea = new Rect(-Screen.width / 2.0f, -Screen.height / 2.0f, (Screen.width * 2), (Screen.height * 2));

    protected float elapsed;
    private Vector3 pos2D;
    private Vector2 pos2D2;

    public override void Start () {
        base.Start();
    }

    protected void GetMyMover() {

        if(this.gameObject == null) {
            return;
        }
        _myMover = this.gameObject.GetComponent<CPUMover>();
        if(_myMover != null && _myMover.formation != null) {
            _alternator = _myMover.formation.attributes.GetFloat("ShooterRandomDelay", 0);
            if(_alternator > 0) {
                // Float overload of Random.Range, so with ShooterRandomDelay 2 each ship gets a
                // delay between 0 and 2, staggering fire across the formation; a value of 0 or
                // less leaves the view's delay untouched.
                _alternator = Random.Range(0, _alternator);
                shipView.shooterDelay = _alternator;
            }
        }
    }
		

    public override void Update () {
	    // Retried every frame until a CPUMover is found, because GetMyMover leaves _myMover null
	    // when the component is absent.
	    if(_myMover==null){
			GetMyMover();
		}
		
		base.Update();
        if(JaltatoRetro.JaltatoRetroGame.current.paused) {
            return;
        }

        elapsed += Time.deltaTime;

	    // Throttle: between samples pos2D2 keeps its last value, and before the first sample it is
	    // the zero vector.
	    if(elapsed>GameOptions.Self.timer_CPUShooter2DPosUpdate){
	        pos2D = shipView.pos2D;
	        pos2D2 = new Vector2(pos2D.x, pos2D.z);
	        elapsed=0;
	    }

	    // Subclasses veto firing here; the base Check always allows it.
	    if(!Check(pos2D2)) {
	        return;
	    }

	    shipView.FireUpdate();

	}
	
	protected virtual bool Check(Vector2 pos2D2){
		return true;
	}

}
