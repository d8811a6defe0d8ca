/*
 * Not-found subtype of ApiException. It declares no members of its own, and each constructor
 * forwards unchanged to its ApiException counterpart.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace BelroVio.Sdk.Exceptions.Response
{
    public class NotFoundException : ApiException
    {
        public NotFoundException(string message) : base(message)
        {
        }

        public NotFoundException(string message, Exception exception) : base(message, exception)
        {
        }

        public NotFoundException(int code, HttpStatusCode status, string message) : base(code, status, message)
        {
        }

        /// <summary>
        /// The dictionary overload is the one that makes GetErrors and HasError usable; the other
        /// overloads leave Errors null.
        /// </summary>
        public NotFoundException(int code, HttpStatusCode status, string message, IDictionary<string, List<string>> errors, string originalResponse) : base(code, status, message, errors, originalResponse)
        {
        }

        public NotFoundException(int code, HttpStatusCode status, string message, IList<string> messages, string originalResponse) : base(code, status, message, messages, originalResponse)
        {
        }
    }
}
