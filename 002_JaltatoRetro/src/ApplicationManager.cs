/*
 * Static hub that holds the running processes and the services. Initialize builds the service
 * locator and registers the event manager, the object factory and the mouse input manager. It must
 * run before Update, because UpdateServices uses the stored input manager. Each Update walks the
 * process list under the pause flags and then updates the services.
 */
using System;
using System.Collections.Generic;
using telvaTro.Factories;
using telvaTro.Services;
using telvaTro.Events;
using telvaTro.Processes;
using telvaTro.Inputs;

public class ApplicationManager{

    public static bool Initialized = false;
    public static string Version = "0.0";

    public static List<IProcess> Processes = new List<IProcess>();

    public static bool PAUSE_PROCESSES = false;
    public static bool PAUSE_SERVICES = false;


	public static IServiceLocator Services;
    protected static IGameObjectFactory _goFactory;
    protected static IInputManager _inputManager;

    public static IGameObjectFactory gameObjectFactory { get { return _goFactory; } }

    public static void Initialize()
    {
        // Repeat calls return early, so services are registered only once until Clear resets the
        // flag.
        if (Initialized) return;

        Services = new ServiceLocator();

        InitializeServices();

        Initialized = true;
    }

    public static void Clear()
    {
        Initialized = false;

        telvaTro.Accessibiliy.AccessibilityManager.ClearSingleton();

        // Every process gets Destroy before the list is replaced.
        foreach (var item in new List<IProcess>(Processes))
        {
            item.Destroy();
        }

        Processes = new List<IProcess>();

        Services.Clear();
    }

    public static void Run(IProcess process)
    {
        Processes.Add(process);
    }
    /// <summary>
    /// Stop also destroys the process. StopFromDestroy only removes it, so a process can call it
    /// from its own Destroy without being destroyed a second time.
    /// </summary>
    public static void Stop(IProcess process)
    {
        Processes.Remove(process);
        if(process!=null){
            process.Destroy();
        }
        
    }
    public static void StopFromDestroy(IProcess process)
    {
        Processes.Remove(process);
    }
    public static void Restart()
    {
        Services.Clear();
        // Unlike Clear, this drops the processes without calling Destroy and leaves Initialized
        // set.
        Processes = new List<IProcess>();
    }

    public static void Update()
    {
        // The index loop rereads Count on each pass, so a process passed to Run during this loop
        // is updated in the same frame.
        for (int i = 0; i < Processes.Count; i++)
        {
            IProcess process = Processes[i];

            if (process == null) { continue; }

            //if pauseAll, update only the ignore.
            if (PAUSE_PROCESSES)
            {
                if (process.ignorePause)
                {
                    process.Update();
                }
            }
            else
            {
                process.Update();
            }
        }

        if (PAUSE_SERVICES) return;

        UpdateServices();
    }

    public static string DebugProcesses(){
        string str = String.Empty;

        try
        {
            // Builds the text from the live list. If the list changes mid-enumeration, the
            // InvalidOperationException is logged and the partial text is returned.
            foreach (var item in Processes)
            {
                str += "\n" + item;
            }
        }
        catch (System.InvalidOperationException e)
        {
            Trace.LogError("Process Error:" + e);
        }
        return str;
    }

    public static void Error(string message)
    {

    }

    public static void InitializeServices()
    {
        Services.Add<IEventManager>(EventManager.SERVICE_NAME, new EventManager());

        _goFactory = Services.Add<IGameObjectFactory>(new GameObjectFactory()) as IGameObjectFactory;

        _inputManager = Services.Add<IInputManager>(new InputManagerMouse()) as IInputManager;
    }

    public static void UpdateServices()
    {
        _inputManager.Update();
    }



}
