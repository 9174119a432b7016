/*
 * Turns an exception from a Parse call into a Parse error code, logs it through Unity's debug log,
 * and reacts to the one code it handles: an invalid session token makes the Parse manager log in
 * again. HandleParseError relies on PrintError to choose the code, while IsInvalidSessionToken
 * checks a ParseException directly.
 */
using System;
using Parse;


public class ParseErrorHandler
{
	public static void HandleParseError(Exception e) 
	{
		ParseException.ErrorCode error = PrintError(e) ;
		// Only InvalidSessionToken leads to recovery; any other code is logged by PrintError and
		// nothing more happens.
		switch (error)
		{
		case ParseException.ErrorCode.InvalidSessionToken:
			//handle invalid session
            HandleInvalidSessionToken ();
			break;
		}
	}

	public static bool IsInvalidSessionToken(ParseException e) 
	{
		return e.Code.Equals(ParseException.ErrorCode.InvalidSessionToken);
	}

	/// <summary>
	/// The inner Parse exception, or the first of a flattened aggregate, gives the code. Every other
	/// path logs and returns -1, which matches no handled case.
	/// </summary>
	public static ParseException.ErrorCode PrintError(Exception e)
	{
		if (e != null)
		{
			if (e.InnerException != null)
			{
				// An inner exception that is not a ParseException is logged with code -1 instead
				// of being rethrown.
				ParseException.ErrorCode code = e.InnerException is ParseException ? (e.InnerException as ParseException).Code : (ParseException.ErrorCode)(-1);
				UnityEngine.Debug.Log("(InnerException)Parse error = [" + code + "] " + e.Message);
				return code;
			}
			else if(e as ParseAggregateException != null)
			{
				ParseAggregateException aggregateException = e as ParseAggregateException;

				if (aggregateException.InnerException != null)
				{
                    UnityEngine.Debug.Log("ParseAggregateException [" + (aggregateException.InnerException as ParseException).Code);
				}
                else if (aggregateException.InnerExceptions != null)
				{
                    foreach (ParseException item in aggregateException.Flatten().InnerExceptions)
					{
						if (item != null)
						{
							UnityEngine.Debug.Log("Parse error = [" + item.Code + "]");
							return item.Code;
						}
					}
				}
                else
                {
                    UnityEngine.Debug.Log("ParseAggregateException - [" + aggregateException.Message + "]");
                }
			}
		}
		return (ParseException.ErrorCode)(-1);
	}
	
	private static void HandleInvalidSessionToken()
	{
        // Relies on the ParseManager singleton already existing when the error arrives.
        ParseManager.Instance.ReLogin();
	}
}
