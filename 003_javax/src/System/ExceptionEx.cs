/*
 * Gives .NET exceptions Java-style getMessage and printStackTrace; the latter writes the full
 * exception text to the console.
 */
using System;

namespace System
{
    
    public static class ExceptionEx
    {
        public static string getMessage(this Exception e)
        {
            return e.Message;
        }

        public static void printStackTrace(this Exception e)
        {
            Console.WriteLine(e.ToString());
        }
    }
}
