/*
 * Kinds of value an object property can hold, numbered from zero.
 */
namespace dradevex.music {

public enum eObjectPropertyType {
eInteger = 0,
eDecimal = 1,
eBoolean = 2,
eInstrument = 3,
eString = 4,
}
}
