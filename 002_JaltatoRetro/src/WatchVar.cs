/// <summary>
/// Named debug values that register themselves with the debug console when constructed, so the
/// console can read them through GetValue; the float, int and bool subclasses hold a value that
/// game code sets and GetValue returns boxed.
/// </summary>
public abstract class WatchVar
{
    public abstract object GetValue();

    private string _name = "Default WatchVar";
    public WatchVar(string name)
    {
        _name = name;
        // Registration uses the constructor's name; setting Name later does not register again.
        DebugConsole.RegisterWatchVar(_name,this);
    }
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
}

public class WatchFloat : WatchVar
{
    private float _value;

    public WatchFloat(string name) : base(name)
    {
    }
    public float Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public override object GetValue()
    {
        return _value;
    }
}

public class WatchInt : WatchVar
{
    private int _value;

    public WatchInt(string name) : base(name)
    {
    }
    public int Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public override object GetValue()
    {
        return _value;
    }
}

public class WatchBool : WatchVar
{
    private bool _value;

    public WatchBool(string name) : base(name)
    {
    }
    public bool Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public override object GetValue()
    {
        return _value;
    }
}
