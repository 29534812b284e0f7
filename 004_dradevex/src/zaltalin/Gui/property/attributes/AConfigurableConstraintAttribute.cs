/*
 * Base attribute declaring validate, which checks one configured value.
 */
using System;

namespace zaltalin.Gui.property.attributes
{	
	public abstract class AConfigurableConstraintAttribute : Attribute
	{
		abstract public void validate(Object value);
	}
}
