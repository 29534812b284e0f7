/*
 * Property flags; values are powers of two, so they can be combined bitwise.
 */
namespace dradevex.music {

public enum eObjectPropertyFlags {
eNone = 0,
eReadonly = 1,
eHidden = 2,
eCombo = 4,
}
}
