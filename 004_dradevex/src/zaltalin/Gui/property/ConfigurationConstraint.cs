/*
 * Defines attributes that check the value of a configurable property and throw when the value is
 * rejected.
 */
using System;

namespace zaltalin.Gui.property
{
    /// <summary>
    /// validierung einer property eines bestimmten Wertes.
    /// </summary>
    public abstract class AConfigurableConstraintAttribute : Attribute
    {
        public abstract void validate(Object value);
    }

    /// <summary>
    /// ConfigurableConstraint an int-Werten
    /// </summary>
    public class ConfigurableConstraintRangeAttribute : AConfigurableConstraintAttribute
    {
        public int Min { get; set; }
        public int Max { get; set; }

        public ConfigurableConstraintRangeAttribute(int minValue, int maxValue)
        {
            Min = minValue;
            Max = maxValue;
        }

        /// <summary>
        /// Bounds are inclusive: with Range(0, 20), both 0 and 20 pass and 21 throws. A value that
        /// is not a boxed int fails at the cast with InvalidCastException.
        /// </summary>
        public override void validate(Object value)
        {
            int v = (int)value;
            if (v < Min) throw new Exception("Wert muss mindestens \"" + Min + "\" sein!" + value);
            if (v > Max) throw new Exception("Wert darf maximal \"" + Max + "\" sein!" + value);
        }
    }
}
