/*
 * Importer delegates that convert an input into a value, in a public generic form and an internal
 * object form.
 */
namespace LitJson
{
    public delegate TValue ImporterFunc <TJson, TValue> (TJson input);
    internal delegate object ImporterFunc (object input);
}
