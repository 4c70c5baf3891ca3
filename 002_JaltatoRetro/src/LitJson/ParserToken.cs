using System;


namespace LitJson
{
    internal enum ParserToken {
        // Parser State
        None = System.Char.MaxValue + 1,

        // Lexer tokens
        Number,
        True,
        False,
        Null,
        CharSeq,
        Char,

        // Single char
        // (never returned by the lexer)
        Text,
        Object,
        ObjectPrime,
        Pair,
        PairRest,
        Array,
        ArrayPrime,
        Value,
        ValueRest,
        String,

        // Terminal symbol
        End,

        // The empty rule
        Epsilon
    }
}
