/*
 * Parameterless delegate that produces a new IJsonWrapper.
 */
namespace LitJson
{
    public delegate IJsonWrapper WrapperFactory ();
}
