/*
 * Drives the game's presentation layer: it owns a view-side state machine that follows the logic's
 * state machine, and offers drawing, audio, timer and HUD helpers whose numeric arguments arrive
 * as strings and are parsed on use. Construction subscribes to the logic's state changes and to
 * the input manager's graphics-style event, and Destroy removes both subscriptions. Each logic
 * state change tears down the current view state and builds its view counterpart by reflection.
 * Update must be called each frame for the view states to advance.
 */
using UnityEngine;
using telvaTro;
using telvaTro.States;
using telvaTro.Processes;
using JaltatoRetro;
 
namespace JaltatoRetro
{
public class JaltatoRetroView : Stateable, IProcess
{
    protected JaltatoRetroGame _parentGame;

    /// <summary>
    /// Cached screen rectangle; it starts zero-sized so the first read of screenRect fills it from
    /// the camera.
    /// </summary>
    protected Rect _screenRect = new Rect(0, 0, 0, 0);

    // Initialization / destruction

    public JaltatoRetroView (JaltatoRetroGame game)
    {
        _parentGame = game;
        // Order matters: Initialize subscribes to logic state changes and enters the preloader
        // state, then the language and the configured input class are set up, and only after that
        // is the input manager service fetched to hook the graphics-style event.
        Initialize();
        PlatformDependentInitialize();
        IJaltatoInputManager iInput = ApplicationManager.Services.Get<IJaltatoInputManager> () as IJaltatoInputManager;
		iInput.OnChangeGraphicsStyle += new IJaltatoInputManagerEvent(hGraphicsStyleSwitch);
        BulletFactory.Self.PreloadPools();
    }

    public bool ignorePause
    {
        get { return false; }
    }
    
    public JaltatoRetroGame parentGame
    {
        get { return _parentGame;}
    }

    public Rect screenRect
    {
        get
        {
            // Rebuilt only when the cache is still empty or its width differs from the camera's
            // pixel width; otherwise the cached rect is returned.
            if (_screenRect.width == 0 || _screenRect.width != Camera.main.pixelWidth)
            {
                _screenRect = new Rect (0, 0, Camera.main.pixelWidth, Camera.main.pixelHeight);
            }
            return _screenRect;
        }
    }

    public override void Initialize ()
    {
        base.Initialize ();
        Trace.Log("::Initialize JaltatoRetroView");
        _parentGame.logic.onChangeState += hLogicChangedState;
        // The preloader is always the first view state, whatever state the logic is in.
        StateManager.Change (new JaltatoRetroViewState_PreLoader (this) as IState);
    }
    
    private void PlatformDependentInitialize() {
        Localization.Self.SetLang(GameOptions.Self.getLanguage());
        // The input class is named by the config's InputPC value, resolved inside the JaltatoRetro
        // namespace and created with no constructor arguments; the instance is not kept here.
        System.Activator.CreateInstance(ReflectionUtils.GetTypeUsingAssembly("JaltatoRetro." + JaltatoRetroDef.Self.Config.InputPC, this));
    }

    public void Update()
    {
        StateManager.Update();
    }

    public void Destroy()
    {
        IJaltatoInputManager iInput = ApplicationManager.Services.Get<IJaltatoInputManager> () as IJaltatoInputManager;
        if (iInput != null)
        {
            // A fresh delegate removes the earlier subscription because delegates compare equal by
            // target and method.
            iInput.OnChangeGraphicsStyle -= new IJaltatoInputManagerEvent(hGraphicsStyleSwitch);
        }
        _parentGame.logic.onChangeState -= hLogicChangedState;
    }

    public void hLogicChangedState (JaltatoRetroLogic sender)
    {
        // View state type comes from the logic state's class name with "Logic" swapped for "View";
        // each logic state needs a matching view class in the JaltatoRetro namespace taking this
        // view as its only argument.
        string typeString = "JaltatoRetro." + sender.StateManager.Current.GetType().Name.Replace ("Logic", "View");
        // The old view state is destroyed before the new one is constructed, so its teardown runs
        // before the replacement's constructor.
        StateManager.DestroyCurrent();
        JaltatoRetroViewState currentViewState = System.Activator.CreateInstance (ReflectionUtils.GetTypeUsingAssembly (typeString, this), new object[]{this}) as JaltatoRetroViewState;
        StateManager.Change (currentViewState as IState);
    }
    
    public void hGraphicsStyleSwitch()
    {
        Trace.LogWarning(" PostProcess/GfxStyle logic moved in CameraManager");
    }
    
    public ScriptableGUI2DElement DrawSprite_At2DPosition(string name, string textureName, string x, string y)
    {
        Texture2D texture = ResourcesManager.Self.LoadGUITexture(textureName);
		
        _drawSprite(name, texture, int.Parse(x), int.Parse(y), texture.width, texture.height);
        return null;
    }
    
    public ScriptableGUI2DElement DrawSprite_AtViewPortPosition(string name, string textureName, string x, string y, string anchor)
    {
        // The anchor's x and y give the screen fraction to measure from and the texture fraction
        // to shift back by, while z and w flip the direction of the offset. Example for
        // BOTTOMRIGHT (1,1,-1,-1) with x=0.1, y=0.2 on a 1920x1080 screen and a 64x64 texture:
        // 0.9*1920=1728 minus 64 gives 1664, and 0.8*1080=864 minus 64 gives 800.
        Vector4 anchorFormula = GetAnchor(anchor);
        
        Texture2D texture = ResourcesManager.Self.LoadGUITexture(textureName);
        
        float vx = float.Parse(x);
        float vy = float.Parse(y);
        
        float vxa = vx * anchorFormula.z + anchorFormula.x;
        float vya = vy * anchorFormula.w + anchorFormula.y;
        
        vx = vxa * Screen.width;
        vy = vya * Screen.height;
        
        vx = vx - (anchorFormula.x * texture.width);
        vy = vy - (anchorFormula.y * texture.height);
        
        _drawSprite(name, texture, Mathf.RoundToInt(vx), Mathf.RoundToInt(vy), texture.width, texture.height);
        
        return null;
    }

    protected void _drawSprite (string name, Texture2D textureImage, int x, int y, int w, int h)
    {
        // Sprites are registered as InGameSprite.<name> and faded in from alpha 0 to 255 along an
        // InOutCubic curve over 0.8.
        EvilGuiImage spr = EvilGuiImage.create("InGameSprite." + name, textureImage, x, y, w, h);
        Easing.easeFloat(0.0f, 1.0f, 0.8f, EasingType.InOutCubic).setOnEasingProgressFloat(delegate (Easing es,float val) {
            if (spr != null)
            {
                spr.setColor(new Color32(255,255,255,(byte)Mathf.RoundToInt(255 * val)));
            }
        });
    }

    public void DestroySprite(string name)
    {
        // The reverse fade to transparent runs first; the component is removed from the
        // InGameSprite group only once the easing completes.
        EvilGuiImage spr = EvilGui.instance().getComponent<EvilGuiImage> (name);
        Easing.easeFloat(1.0f, 0.0f, 0.8f, EasingType.InOutCubic).setOnEasingProgressFloat(delegate (Easing es,float val) {
            if (spr != null)
            {
                spr.setColor(new Color32(255,255,255,(byte)Mathf.RoundToInt(255 * val)));
            }
        }).setOnEasingComplete (delegate {
            EvilGui.instance().destroyGuiComponent ("InGameSprite", name);
        });
    }

    public void DestroyAllSprite()
    {
        // Removes every component under the InGameSprite group at once, without any fade.
        EvilGui.instance().destroyGui ("InGameSprite");
    }

    public void DrawMessage (string msg, string size, string time)
    {
        InGameMessageScript.Create(msg, float.Parse(size), float.Parse(time));
    }

    public void DrawSplashMessage (string toptText, string bottomText, string time)
    {
        new SplashView (toptText, bottomText, time);
    }

    public void PlayMusic (string music)
    {
        JaltatoRetroAudio.Self.PlayMusic(music);
    }

    public void ShowTimer (object source)
    {
        ShoTimerWithLabel (source, "Timer");
    }

    public void ShoTimerWithLabel (object source, string label)
    {
        if (HUDTimer.current != null)
        {
            // Both this method and the countdown and hide helpers below do nothing when no HUD
            // timer exists.
            HUDTimer.current.label = label;
            HUDTimer.current.source = source;
        }
    }

    public void ShowCountDown (string time)
    {
        if (HUDTimer.current != null)
        {
            // Replaces whatever source the timer had with a countdown from the parsed whole
            // number; a non-integer string throws.
            HUDTimer.current.source = new HUDTimerCountDown (int.Parse(time));
        }
    }

    public void HideAllTimers ()
    {
        if (HUDTimer.current != null)
        {
            HUDTimer.current.source = null;
        }
    }

    public void ShowAttribute (string stringWithSpecifier, AttributeLogic attribute)
    {
        if (HUDAttribute.current != null)
        {
            HUDAttribute.current.StartObserve(stringWithSpecifier, attribute);
        }
    }

    public void ShowAttributeValue (AttributeLogic attribute)
    {
        ShowAttribute("%", attribute);
    }

    public void HideAllAttributes ()
    {
        HUDAttribute.current.Destroy();
    }

    protected Vector4 GetAnchor (string anchorName)
    {
        switch (anchorName) {
            case "ORIGIN":      return new Vector4(0.0f, 0.0f, 1.0f, 1.0f);
            case "CENTER":      return new Vector4(0.5f, 0.5f, 1.0f, 1.0f);
            case "TOPLEFT":     return new Vector4(0.0f, 0.0f, 1.0f, 1.0f);
            case "MIDDLELEFT":  return new Vector4(0.0f, 0.5f, 1.0f, 1.0f);
            case "BOTTOMLEFT":  return new Vector4(0.0f, 1.0f, 1.0f,-1.0f);
            case "TOPCENTER":   return new Vector4(0.5f, 0.0f, 1.0f, 1.0f);
            case "MIDDLECENTER":return new Vector4(0.5f, 0.5f, 1.0f, 1.0f);
            case "BOTTOMCENTER":return new Vector4(0.5f, 1.0f, 1.0f,-1.0f);
            case "TOPRIGHT":    return new Vector4(1.0f, 0.0f,-1.0f, 1.0f);
            case "MIDDLERIGHT": return new Vector4(1.0f, 0.5f,-1.0f, 1.0f);
            case "BOTTOMRIGHT": return new Vector4(1.0f, 1.0f,-1.0f,-1.0f);
            default:            return new Vector4(0.0f, 0.0f, 1.0f, 1.0f);
        }
    }
	
	public static bool IsSmallScreen()
	{
		// True when either dimension is at or below 1024x768; for example 1280x720 counts as small
		// because its height is 720.
		return Screen.width <= 1024 || Screen.height <= 768;
	}
	
	
}
}
