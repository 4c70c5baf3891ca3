/*
 * Drives a ship along a linked chain of rail nodes on behalf of a formation, then returns it to
 * its formation slot. Initialize must run before Start, which reads the formation. Ships first
 * gather near the start node. No ship follows the rail until every ship in the wave that carries
 * this component is ready. While following, a ship steers from node to node and reverses at flip
 * nodes and rail ends, until it reaches an exit node after more than one pass. On exit it lerps
 * back to its slot and waits for every railed ship in the wave. Then it hands control back to the
 * formation's mover and removes this component.
 */
using UnityEngine;
using JaltatoRetro;

public class CPUMover_Rail : MonoBehaviour 
{
	public static Quaternion ROTATION_LEFT = Quaternion.Euler (0f, 0f, 0f);
	public static Quaternion ROTATION_RIGHT = Quaternion.Euler (0f, 180f, 0f);

	public enum RailState
	{
		WaitFollowState,
		ReadyToFollow,
		FollowState,
		WaitExitToFormation,
		ExitToFormation
	};

	protected FormationScript _lastFormation;
	protected JaltatoRetro.RailView _parentRail;
	protected JaltatoRetro.RailViewNode _startRailNode;
	protected JaltatoRetro.RailViewNode _currentRailNode;
	/// <summary>
	/// While one of these flags is set, EdgeBounceUpdate forces the formation's direction for a
	/// span timed by _edgeBounce.
	/// </summary>
	protected bool _bounceFromRight = false;
	protected bool _bounceFromLeft = false;
	public int _nodePassCount = 0;
	public RailState _railState;
	public Vector3 _lastFormationOriginalPosition;
	protected float _edgeBounce = 1;

	public void Initialize(FormationScript lastFormationScript, JaltatoRetro.RailView rail, JaltatoRetro.RailViewNode startNode)
	{
		this._lastFormation = lastFormationScript;
		this._parentRail = rail;
		this._startRailNode = startNode;
		this._currentRailNode = startNode;
	}

	public void Start()
	{
		// Here a direction of -1 selects ROTATION_RIGHT.
		base.gameObject.transform.rotation = (this._lastFormation.horizontalDirection == -1)? ROTATION_RIGHT : ROTATION_LEFT;
	}

	public void Update()
	{
		if(JaltatoRetro.JaltatoRetroGame.current.paused)
		{
			return;
		}

		// Exit states skip the bounce and rotation updates below.
		if (this._railState == RailState.WaitExitToFormation || 
			this._railState == RailState.ExitToFormation)
		{
			this.ExitAndMoveToOriginalFormation();
			return;
		}

		this.EdgeBounceUpdate();

		base.gameObject.transform.rotation = (this._lastFormation.shipView.horizontalDirection == -1)? ROTATION_RIGHT : ROTATION_LEFT;

		if (this._railState == RailState.WaitFollowState
			|| this._railState == RailState.ReadyToFollow 
			|| this._railState == RailState.FollowState)
		{
			this.FollowRail();
			return;
		}
	}

	public void BounceDirection()
	{
		// Flips the formation and its ship view together: any negative direction becomes 1, and
		// zero or positive becomes -1.
		if (this._lastFormation.shipView.horizontalDirection < 0)
		{
			this._lastFormation.horizontalDirection = 1;
			this._lastFormation.shipView.ChangeDirection( 1 );
		}
		else
		{
			this._lastFormation.horizontalDirection = -1; 
			this._lastFormation.shipView.ChangeDirection( -1 );
		}
	}

	protected void EdgeBounceUpdate()
	{
		if (this._bounceFromRight)
		{
			// Counts _edgeBounce down by frame time while forcing direction 1; once it goes below
			// zero it resets to 0 and stops. Starting from the initial 1, this lasts about one
			// second.
			if (this._edgeBounce < 0)
			{
				this._edgeBounce = 0;
				this._bounceFromRight = false;
			}
			else
			{
				this._edgeBounce -= Time.deltaTime;
				this._lastFormation.horizontalDirection = 1;
			}
			return;
		}

		if (this._bounceFromLeft)
		{
			// Counts up from a non-positive value while forcing -1, then resets to 0 and stops;
			// starting from 0, this forces only one frame.
			if (this._edgeBounce > 0)
			{
				this._edgeBounce = 0;
				this._bounceFromLeft = false;
			}
			else
			{
				this._edgeBounce += Time.deltaTime;
				this._lastFormation.horizontalDirection = -1;
			}
			return;
		}
	}

	public Vector3 GetStartOffset()
	{
		return Vector3.zero;
	}

	public void Exit()
	{
		this._railState = RailState.WaitExitToFormation;
		// The slot target is the current node's position plus the formation's position lookup,
		// flattened to y 0.
		this._lastFormationOriginalPosition = new Vector3(
			this._currentRailNode.transform.position.x + _lastFormation.GetPositionLookUp().x,
			0f,
			this._currentRailNode.transform.position.z+ _lastFormation.GetPositionLookUp().z);
	}

	public void ExitDo()
	{
		this._lastFormation.enabled = true;
		this._lastFormation.mover.enabled = true;
		// Destroys only this component, not the ship.
		GameObject.Destroy(this);
	}

	protected void ExitAndMoveToOriginalFormation()
	{
		if (this._railState == RailState.WaitExitToFormation)
		{
			if (JaltatoRetroGame.DEBUG)
			{
				Debug.DrawLine(gameObject.transform.position, this._lastFormationOriginalPosition, Color.cyan);
			}
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, this._lastFormationOriginalPosition, 3f * Time.deltaTime);

			// Arrival is tested on x and z only, within 0.2 units.
			float distance = (new Vector3(gameObject.transform.position.x - this._lastFormationOriginalPosition.x, 0f, gameObject.transform.position.z - this._lastFormationOriginalPosition.z)).magnitude;

			if (distance < 0.2f)
			{
				this._railState = RailState.ExitToFormation;
			}
		}

		// Checked in the same call, so a ship that arrives this frame can finish at once if the
		// rest of the wave is already waiting.
		if (this._railState == RailState.ExitToFormation &&
			this.AreAllFormationShipReachedOriginalPoisition())
		{
			// Runs one mover update before ExitDo re-enables the mover.
			this._lastFormation.mover.Update();
			this.ExitDo();
		}
	}

	protected bool AreAllFormationShipReachedOriginalPoisition()
	{
		bool hasReached = true;
		foreach (GenericViewShip sv in this._lastFormation.wave.shipViews)
		{
			CPUMover_Rail svMover = sv.shipGameObject.GetComponent<CPUMover_Rail>();
			// Ships without this component, including ships whose component is already destroyed,
			// do not block the others.
			if (svMover != null && svMover._railState != RailState.ExitToFormation)
			{
				hasReached = false;
				break;
			}
		}
		return hasReached;
	}

	protected void FollowRail()
	{
		if (this._railState == RailState.FollowState)
		{
			// Computed before any node switch, so this frame's step still heads toward the node
			// just reached.
			Vector3 direction = this._currentRailNode.transform.position - gameObject.transform.position;

			float distance = new Vector2(direction.x, direction.z).magnitude;
			// A node counts as reached within 2 units on x and z.
			if (distance < 2.0f)
			{
				JaltatoRetro.RailViewNode node = this._currentRailNode;
				if (this._currentRailNode.isFlip)
				{
					this._lastFormation.shipView.ChangeDirection( this._lastFormation.shipView.horizontalDirection * -1);
				}

				// An exit is taken only after at least two successful node advances, so a ship
				// that starts at or near an exit node does not leave at once.
				if (this._currentRailNode.isExit && this._nodePassCount > 1)
				{
					this._lastFormation.shipView.ChangeDirection( this._lastFormation.shipView.horizontalDirection * -1);
					this._lastFormation.horizontalDirection = (this._lastFormation.horizontalDirection * -1);
					this.Exit();
					return;
				}
				else
				{
					// A negative direction walks to next, otherwise to previous.
					if (this._lastFormation.shipView.horizontalDirection < 0)
					{
						this._currentRailNode = this._currentRailNode.next;
					}
					else
					{
						this._currentRailNode = this._currentRailNode.previous;
					}


					// At a rail end it tries previous, then next, then stays on the same node, and
					// reverses direction; the pass count does not grow.
					if (this._currentRailNode == null)
					{
						if (this._currentRailNode == null)
						{
							this._currentRailNode = node.previous;
						}
						if (this._currentRailNode == null)
						{
							this._currentRailNode = node.next;
						}
						if (this._currentRailNode == null)
						{
							this._currentRailNode = node;
						}
						this._lastFormation.shipView.ChangeDirection( this._lastFormation.shipView.horizontalDirection * -1);
					}
					else
					{
						this._nodePassCount++;
					}
				}
			}

			if (this._currentRailNode != null)
			{
				if (JaltatoRetroGame.DEBUG)
				{
					Debug.DrawLine(this._currentRailNode.transform.position, gameObject.transform.position, Color.magenta);
				}
				direction.y = 0;
				// Moves at ship speed along the flattened direction.
				gameObject.transform.position = gameObject.transform.position + direction.normalized * Time.deltaTime * this._lastFormation.shipView.logic.speed;
			}
		}
		else
		{
			// The waiting spot is the start node, offset 6 units in x per formation index.
			Vector3 followTarget = new Vector3(
				this._startRailNode.transform.position.x + _lastFormation.index * 6,
				0f,
				this._startRailNode.transform.position.z);

			float distance = (followTarget - gameObject.transform.position).magnitude;
			if ( distance > 1.0f)
			{
				gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, followTarget, 1 * Time.deltaTime);
			}
			else
			{
				this._railState = RailState.ReadyToFollow;
			}

			// check if his parent has reached it's state of follow rail
			if (this.AreParentFormationShipFollowingRailAndDistant())
			{
				// The check includes this ship, so it must first get within 1 unit; the switch can
				// happen in the same frame it becomes ready.
				this._railState = RailState.FollowState;
			}
		}
	}

	protected bool AreParentFormationShipFollowingRailAndDistant()
	{
		bool isFollow = true;
		foreach (GenericViewShip sv in this._lastFormation.wave.shipViews)
		{
			CPUMover_Rail svMover = sv.shipGameObject.GetComponent<CPUMover_Rail>();
			if (svMover != null && 
				svMover._railState != RailState.ReadyToFollow &&
				svMover._railState != RailState.FollowState)
			{
				isFollow = false;
				break;
			}
		}
		return isFollow;
	}
}
