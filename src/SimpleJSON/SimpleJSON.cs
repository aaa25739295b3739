/*
 * Enumerations naming JSON node kinds and whether text output is compact or indented.
 */
namespace SimpleJSON
{
    using System;

    public enum JSONNodeType
    {
	    Array = 1,
	    Object = 2,
	    String = 3,
	    Number = 4,
	    NullValue = 5,
	    Boolean = 6,
	    None = 7
    }

    public enum JSONTextMode
    {
	    Compact,
	    Indent
    }
}
