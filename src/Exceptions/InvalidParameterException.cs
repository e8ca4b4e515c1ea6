namespace Priralor.Connection.Exceptions
{	
	/// <summary>
	/// The InvalidParameterException class
	/// </summary>
	public class InvalidParameterException : System.ApplicationException
	{				
		/// <summary>
		/// The default constructor
		/// </summary>
		public InvalidParameterException()
		{
		}//end InvalidParameterException()

		/// <summary>
		/// The constructor create the exception with a message
		/// </summary>
		/// <param name="argMessage">The message for this exception</param>
		public InvalidParameterException(string argMessage):base(argMessage)
		{
		}//end InvalidParameterException()

		/// <summary>
		/// The constructor create the exception with a message
		/// </summary>
		/// <param name="argMessage">The message for this exception</param>
		/// <param name="inner">The inner exception</param>
		public InvalidParameterException(string argMessage, System.Exception inner):base(argMessage, inner)
		{
		}//end InvalidParameterException()
	}//end class
}//end namespace
