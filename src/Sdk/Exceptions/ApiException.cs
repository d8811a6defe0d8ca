/*
 * Base exception for API errors. It carries an integer code, an HTTP status, either a per-field
 * error dictionary or a flat message list, and the raw response text. GetErrors, GetMessages and
 * HasError format or query those collections.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace BelroVio.Sdk.Exceptions
{
    public class ApiException : Exception
    {
        public ApiException(string message) : base(message)
        {
        }

        public ApiException(string message, Exception exception) : base(message, exception)
        {
        }

        public ApiException(int code, HttpStatusCode status, string message) : base(message)
        {
            Code = code;
            Status = status;
        }

        public ApiException(int code, HttpStatusCode status, string message, IDictionary<string, List<string>> errors, string originalResponse) : base(message)
        {
            Code = code;
            Status = status;
            Errors = errors;
            OriginalResponse = originalResponse;
        }

        public ApiException(int code, HttpStatusCode status, string message, IList<string> messages, string originalResponse) : base(message)
        {
            Code = code;
            Status = status;
            Messages = messages;
            OriginalResponse = originalResponse;
        }

        public int Code { get; set; }

        public HttpStatusCode Status { get; set; }

        public IDictionary<string, List<string>> Errors { get; set; }

        public IList<string> Messages { get; set; }

        public string OriginalResponse { get; set; }

        /// <summary>
        /// Joins the messages of all fields, or only of fieldName when one is given, each followed
        /// by a newline. For example, {email: [a, b]} gives a, newline, b, newline; an unknown
        /// field gives an empty string. Errors must be non-null, which only the dictionary
        /// constructor ensures.
        /// </summary>
        public string GetErrors(string fieldName = null)
        {
            var errorString = "";

            foreach (var error in Errors)
            {
                if ((fieldName != null) && (fieldName != error.Key))
                    continue;

                foreach (var item in error.Value)
                {
                    errorString += item + "\n";
                }
            }

            return errorString;
        }

        /// <summary>
        /// Produces the same newline-terminated form for Messages, which only the list constructor
        /// sets; it must be non-null here.
        /// </summary>
        public string GetMessages()
        {
            var messageString = "";
            foreach (var message in Messages)
            {
                messageString += message + "\n";
            }

            return messageString;
        }
        
        /// <summary>
        /// Exact key match in Errors, so this also needs the dictionary constructor.
        /// </summary>
        public bool HasError(string field)
        {
            return Errors.ContainsKey(field);
        }
    }
}
