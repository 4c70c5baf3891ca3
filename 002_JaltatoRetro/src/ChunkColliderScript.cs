/*
 * Tracks whether the player's ship and the main camera are inside one chunk and writes enter and
 * exit events to the event manager fetched in Start. Update runs both checks only once per
 * configured timer interval. Each tracker is a two-state machine (0 outside, 1 inside). The
 * one-off enter and exit events fire only on the first transition of each kind, while the player's
 * ALW events are rewritten on every transition.
 */
using UnityEngine;

public class ChunkColliderScript : MonoBehaviour {

    /// <summary>
    /// Shared by all chunks; the last chunk to see the player inside on a later tick wins.
    /// </summary>
    public static JaltatoRetro.ChunkView CurrentPlayerChunk;

    protected telvaTro.Events.IEventManager _eventManager;
	
    public JaltatoRetro.ChunkView chunkView;
	
    //player checking
    protected bool _playerAlreadyEnter = false;
    protected bool _playerAlreadyExit = false;
	
    //0 never was inside
    //1 was inside
    protected int _playerAndChunkRelState = 0;
	
    //lets remember what happens to camera
    protected bool _cameraAlreadyEnter=false;
    protected bool _cameraAlreadyExit = false;
	
    //0 never was inside
    //1 was inside
    protected int _cameraAndChunkRelState=0;

    float elapsed;

    public ChunkColliderScript() {

	}
	
	// Use this for initialization
	void Start () {
        // Must be resolved before the first check, since both checks write events without a null
        // test.
        _eventManager = ApplicationManager.Services.Get<telvaTro.Events.IEventManager>() as telvaTro.Events.IEventManager;
		
	}
	
	// Update is called once per frame
	void Update () {
        //we throttle here to prevent useless spamming
	    elapsed += Time.deltaTime;
	    if(elapsed > GameOptions.Self.timer_ChunkPlayerCameraUpdater)
	    {
	        PlayerCheckUpdate();
	        CameraCheckUpdate();
	        elapsed = 0;
	    }
	}
	
	
	
	
    void PlayerCheckUpdate(){
		
        if(JaltatoRetro.PlayerViewShip.current==null){
			return;	
		}
		
        if(JaltatoRetro.PlayerViewShip.current.shipGameObject==null){
			return;	
		}

        Vector3 position = JaltatoRetro.PlayerViewShip.current.shipGameObject.transform.position;
		
        // Example: the player enters at tick 1, so ENTCHU is written and the state becomes 1. Tick
        // 2, still inside, sets CurrentPlayerChunk. Leaving writes EXIFROCHU_ once; re-entering
        // later writes only the ALW event.
        if(chunkView.IsInside(position)){
			switch(_playerAndChunkRelState){
			case 0:
                if(_playerAlreadyEnter==false)
                {
                    _eventManager.WriteEvent("PSHIP", "ENTCHU" + chunkView.Def.ID);
                }
				_playerAlreadyEnter=true;
                // The third argument names the prefix of the events to replace, so only the most
                // recent ENTCHUALW_ entry remains.
                _eventManager.WriteEventRemovingOther("PSHIP", "ENTCHUALW_" + chunkView.Def.ID, "ENTCHUALW_");
				_playerAndChunkRelState=1;
				break;
			case 1:
                CurrentPlayerChunk=chunkView;
				break;
			}
		}else{
            if(_playerAndChunkRelState==1)
            {
                if(_playerAlreadyExit==false)
                {
                    _eventManager.WriteEvent("PSHIP", "EXIFROCHU_" + chunkView.Def.ID);
                }
                _playerAlreadyExit=true;
                // Mirrors the entry case: only the latest EXIINCHUALW_ event is kept.
                _eventManager.WriteEventRemovingOther("PSHIP", "EXIINCHUALW_" + chunkView.Def.ID, "EXIINCHUALW_");
				_playerAndChunkRelState=0;
			}
		}
	}
	
    void CameraCheckUpdate ()
    {
		
        // The camera tracker never sets CurrentPlayerChunk and writes no ALW events.
        Vector3 position=UnityEngine.Camera.main.transform.position;
		
        if(chunkView.IsInside(position)){
			switch(_cameraAndChunkRelState){
			case 0:
                if(_cameraAlreadyEnter==false)
                {
                    _eventManager.WriteEvent("TCAM", "ENTCHU" + chunkView.Def.ID);
                }
				_cameraAlreadyEnter=true;
                _cameraAndChunkRelState = 1;
				
				
				break;
			case 1:
				break;
			}
		}else{
            if(_cameraAndChunkRelState==1)
            {
                if(_cameraAlreadyExit==false)
                {
                    _eventManager.WriteEvent("TCAM", "EXIFROCHU_" + chunkView.Def.ID);
                }
                _cameraAlreadyExit=true;
				_cameraAndChunkRelState=0;
			}
		}
	}
}
