/*
 * Kinds a JSON value can hold, with None as the zero default.
 */
using System;


namespace LitJson
{
    public enum JsonType
    {
        None,

        Object,
        Array,
        String,
        Int,
        Long,
        Double,
        Boolean
    }
}
