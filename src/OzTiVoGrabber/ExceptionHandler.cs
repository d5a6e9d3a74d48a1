/*
 * Flattens an exception chain into one string: the outer message, then each inner exception's
 * message on its own line.
 */
using System;

namespace OzTiVoGrabber
{
    class ExceptionHandler
    {
        public ExceptionHandler()
        {
        }

        public static string ExceptionMessage(Exception e)
        {
            string errMsg = e.Message;
            for (Exception innerException = e.InnerException; innerException != null; innerException = innerException.InnerException)
            {
                errMsg += "\n" + innerException.Message;
            }
            
            return errMsg;
        }
    }
}
