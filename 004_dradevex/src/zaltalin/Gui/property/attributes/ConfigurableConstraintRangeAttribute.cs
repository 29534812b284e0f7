/*
 * Attribute that checks an int against an inclusive Min..Max range and throws an exception with a
 * German message naming the violated bound.
 */
using System;

namespace zaltalin.Gui.property.attributes
{
	public class ConfigurableConstraintRangeAttribute : AConfigurableConstraintAttribute
	{
		public int Min { get;set; }
        public int Max { get;set; }

		public ConfigurableConstraintRangeAttribute (int minValue, int maxValue)
		{
			Min = minValue;
			Max = maxValue;
		}

		override public void validate(Object value)
		{
			// A null or non-int value fails at this unboxing cast.
			int intValue = (int) value;
			if(intValue < Min)
			{
				throw new Exception("Wert muss mindestens \""+Min+"\" sein!"+value);
			}
			if(intValue > Max)
			{
				throw new Exception("Wert darf maximal \""+Max +"\" sein!"+value);
			}
		}
	}
}
