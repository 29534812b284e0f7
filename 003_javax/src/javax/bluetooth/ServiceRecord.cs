namespace javax.bluetooth
{
	/// <summary>
	/// A <code>ServiceRecord</code> defines all of the attributes of a service
	/// available on a device. Common services such as SPP have
	/// standard service records that are well known - however there may be times
	/// when the client requires more flexibility. For this reason,
	/// the <code>ServiceRecord</code> may be examined and modified
	/// to suit the needs of the application.
	/// </summary>
	public abstract class ServiceRecord
	{
		/// <summary>
		/// This constant is used to indicate that client authentication
		/// and authorization are not necessary to establish a connection. 
		/// </summary>
		public const int NOAUTHENTICATE_NOENCRYPT	=	0;

		/// <summary>
		/// This constant is used to indicate that client authentication
		/// is necessary to establish the connection. 
		/// </summary>
		public const int	AUTHENTICATE_NOENCRYPT	=	1;

		/// <summary>
		/// This constant is used to indicate that client authentication
		/// and encryption is necessary to establish the connection. This value 
		/// must only be used with
		/// devices already trusted.
		/// </summary>
		public const int	AUTHENTICATE_ENCRYPT	=	2;

		/// <summary>
		/// Returns the attribute IDs for the attributes which have been 
		/// previously populated in this record.
		/// </summary>
		/// <returns></returns>
		public abstract int[] getAttributeIDs();

		/// <summary>
		/// Gets the attribute for the service attribute ID provided. If the 
		/// attribute is not supported in the <code>ServiceRecord</code>
		/// the value <code>null</code> is returned.
		/// </summary>
		/// <param name="attrID"></param>
		/// <returns></returns>
		public abstract DataElement	getAttributeValue(int attrID);

		/// <summary>
		/// Constructs a connection URL, and returns it as a string.
		/// If the authentication ia required, it must be set as an attribute
		/// in this <code>ServiceRecord</code> before this method is called.
		/// </summary>
		/// <param name="requiredSecurity"></param>
		/// <param name="mustBeMaster"></param>
		/// <returns></returns>
		public abstract string getConnectionURL(int requiredSecurity, bool mustBeMaster);

		/// <summary>
		/// Gets a reference to the <code>RemoteDevice</code> defining
		/// this service.
		/// </summary>
		/// <returns></returns>
		public abstract RemoteDevice getHostDevice();

		/// <summary>
		/// Pupulates the <code>ServiceRecord</code>. This method can
		/// be used to update <code>ServiceRecord</code> attributes to their
		/// most current values without waiting for or through service discovery.
		/// </summary>
		/// <param name="attrIDs"></param>
		/// <returns></returns>
		public abstract bool			populateRecord(int[] attrIDs);

		/// <summary>
		/// Sets the attribute for the service attribute ID provided. If the 
		/// value is <code>null</code> the attribute is removed from the
		/// record. The attribute ID must be greater than 0x0000.
		/// </summary>
		/// <param name="attrID"></param>
		/// <param name="attrValue"></param>
		/// <returns></returns>
		public abstract bool			setAttributeValue(int attrID, DataElement attrValue);

		/// <summary>
		/// Sets the service classes field in the <code>ServiceRecord</code>.
		/// </summary>
		/// <param name="classes"></param>
		public abstract void setDeviceServiceClasses (int classes);
		
		protected ServiceRecord ()
		{
		}
	}
}
