/// <summary>
/// Internal value type holding four unsigned 32-bit fields, A through D.
/// </summary>
internal struct ABCDStruct
{
    public uint A;
    public uint B;
	public uint C;
	public uint D;
}
