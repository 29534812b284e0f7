/*
 * Map makers; MapEntry parses "eMapVendor" plus the Vendor value, ignoring case.
 */
namespace dradevex
{
	public enum MapVendors
	{
		eMapVendorKompass,
		eMapVendorAlpenverein,
		eMapVendorSwiss
	}
}
