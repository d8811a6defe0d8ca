/*
 * Forbidden subtype of ApiException. Its constructors mirror the base ones one for one and add
 * nothing, so all fields and helpers come from ApiException.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace BelroVio.Sdk.Exceptions.Response
{
    public class ForbiddenException : ApiException
    {
        public ForbiddenException(string message) : base(message)
        {
        }

        public ForbiddenException(string message, Exception exception) : base(message, exception)
        {
        }

        public ForbiddenException(int code, HttpStatusCode status, string message) : base(code, status, message)
        {
        }

        public ForbiddenException(int code, HttpStatusCode status, string message, IDictionary<string, List<string>> errors, string originalResponse) : base(code, status, message, errors, originalResponse)
        {
        }

        /// <summary>
        /// Sets Messages for GetMessages and leaves Errors null, so GetErrors or HasError on such
        /// an instance cannot read a dictionary.
        /// </summary>
        public ForbiddenException(int code, HttpStatusCode status, string message, IList<string> messages, string originalResponse) : base(code, status, message, messages, originalResponse)
        {
        }
    }
}
