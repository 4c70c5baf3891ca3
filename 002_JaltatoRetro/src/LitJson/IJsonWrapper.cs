/*
 * JSON value wrapper that is both a list and an ordered dictionary. It reports its kind through
 * the Is flags and GetJsonType, reads and writes booleans, doubles, ints, longs and strings
 * through typed getters and setters, and serializes either to a string or into a JsonWriter.
 */
using System.Collections;
using System.Collections.Specialized;


namespace LitJson
{
    public interface IJsonWrapper : IList, IOrderedDictionary
    {
        bool IsArray   { get; }
        bool IsBoolean { get; }
        bool IsDouble  { get; }
        bool IsInt     { get; }
        bool IsLong    { get; }
        bool IsObject  { get; }
        bool IsString  { get; }

        bool        GetBoolean ();
        double      GetDouble ();
        int         GetInt ();
        JsonType    GetJsonType ();
        long        GetLong ();
        string      GetString ();

        void        SetBoolean (bool val);
        void        SetDouble (double val);
        void        SetInt (int val);
        void        SetJsonType (JsonType type);
        void        SetLong (long val);
        void        SetString (string val);

        string      ToJson ();
        void        ToJson (JsonWriter writer);
    }
}
