/*
 * Base for API repositories: sends a prepared request through the shared REST client and turns the
 * reply into a typed result or a typed exception. The constructor captures the client and the
 * token, language and push-token parameters from ApiClient. Execute attaches them, adds body and
 * URL parameters and runs the request. It then either converts the raw body, unwraps the data
 * field of a JSON envelope, or maps a failing status to an exception. GetMessages, GetMessage and
 * GetErrors pull error details from the failing body for those exceptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BelroVio.Sdk.Classes;
using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Interfaces;
using BelroVio.Sdk.Exceptions;
using BelroVio.Sdk.Exceptions.Response;

namespace BelroVio.Sdk.Repositories.Base
{
    public class BaseRepository
    {
        private readonly IMyRestClient _client;
        private readonly GenericRestParameter _tokenParameter;
        private readonly GenericRestParameter _languageParameter;
        private readonly GenericRestParameter _pushTokenParameter;

        private static readonly string SUCCESS_FIELD = "success";

        private static readonly string DATA_FIELD = "data";
        private static readonly string MESSAGES_FIELD = "messages";
        private static readonly string MESSAGE_FIELD = "message";
        private static readonly string ERRORS_FIELD = "errors";
        private static readonly string TRUE_STRING = "true";

        /// <summary>
        /// Copies the client and parameters from ApiClient once, so ApiClient must be configured
        /// before a repository is built; replacing them there later does not reach existing
        /// instances.
        /// </summary>
        protected BaseRepository()
        {
            _client = ApiClient.Client;
            _tokenParameter = ApiClient.TokenParameter;
            _languageParameter = ApiClient.LanguageParameter;
            _pushTokenParameter = ApiClient.PushTokenParameter;
        }

        /// <summary>
        /// Runs synchronously and wraps the result in a completed Task, so errors are thrown from
        /// the call itself rather than through the task. A null response yields default(T).
        /// </summary>
        protected Task<T> Execute<T>(GenericRestRequest request, IDictionary<string, object> parameters = null, IDictionary<string, object> urlParameters = null, IMyRestClient client = null, bool stringResponse = false, bool useToken = true)
        {
            // The auth token is skipped when useToken is false; language and push token are added
            // whenever ApiClient provides them.
            if (_tokenParameter != null && useToken)
                request.AddParameter(_tokenParameter);

            if (_languageParameter != null)
                request.AddParameter(_languageParameter);

            if (_pushTokenParameter != null)
                request.AddParameter(_pushTokenParameter);

            if (parameters != null)
                request.AddBody(parameters);


            // URL parameters are added one by one, while the parameters dictionary goes into the
            // request body.
            if (urlParameters != null)
                foreach (KeyValuePair<string, object> param in urlParameters)
                {
                    request.AddParameter(param.Key, param.Value);
                }

            // A client passed in overrides the shared one for this call only.
            var response = client != null ? client.Execute(request) : _client.Execute(request);
            T responseContainer = default(T);



            // With stringResponse the body skips JSON handling and is converted straight to T,
            // e.g. "42" to 42 for an int.
            if (response != null && response.IsSuccessful && stringResponse)
            {
                return Task.FromResult(TryParse<T>(response.Content));
            }

            if (response != null && response.IsSuccessful)
            {
                // An empty or whitespace body, a false success flag and a missing data field all
                // fall through to return default(T) without an error.
                var responseContent = response.Content;
                if (!string.IsNullOrWhiteSpace(responseContent))
                {
                    try
                    {
                        var resObj = JObject.Parse(responseContent);
                        // A body with no success field is treated as successful; otherwise success
                        // must print as "true" in any case, so both "true" and a JSON true pass.
                        if (!resObj.ContainsKey(SUCCESS_FIELD)
                            || (resObj.ContainsKey(SUCCESS_FIELD) &&
                                string.Compare(resObj[SUCCESS_FIELD].ToString(), TRUE_STRING, StringComparison.OrdinalIgnoreCase) ==
                                0))
                        {
                            if (resObj.ContainsKey(DATA_FIELD))
                                responseContainer =
                                    JsonConvert.DeserializeObject<T>(resObj[DATA_FIELD].ToString(),
                                        new SdkJsonSerializerSettings());
                        }
                    }
                    catch (Exception e)
                    {
                        // Any JSON or deserialization failure in the block above is rethrown as
                        // ApiException with the original as inner exception.
                        throw new ApiException("Error parsing response", e);
                    }
                }
            }

            if (response != null && !response.IsSuccessful)
            {

                // Each listed status maps to its own exception with the parsed messages and raw
                // body; any other failing status becomes ServerErrorException with code 5500.
                switch (response.StatusCode)
                {
                    case HttpStatusCode.BadRequest: //400
                        throw new BadRequestException(400, response.StatusCode, response.StatusDescription,
                            GetMessages(response.Content), response.Content);
                    case HttpStatusCode.Unauthorized: //401
                        throw new UnauthorizedException(401, response.StatusCode, response.StatusDescription,
                            GetMessages(response.Content), response.Content);
                    case HttpStatusCode.Forbidden: //403
                        throw new ForbiddenException(403, response.StatusCode, response.StatusDescription,
                            GetMessages(response.Content), response.Content);
                    case HttpStatusCode.NotFound: //404
                        throw new NotFoundException(404, response.StatusCode, response.StatusDescription,
                            GetMessages(response.Content), response.Content);
                    case HttpStatusCode.Conflict: //409
                        throw new ConflictException(409, response.StatusCode, response.StatusDescription,
                            GetMessages(response.Content), response.Content);
                    case HttpStatusCode.InternalServerError://500
                        throw new ServerErrorException(500, response.StatusCode, response.StatusDescription,
                            GetMessages(response.Content), response.Content);
                    // 422 differs: it carries the single message field and the per-field errors
                    // dictionary instead of the status description and message list.
                    case (HttpStatusCode) 422://UNPROCESSABLE ENTITY
                        throw new UnprocessableException(422, response.StatusCode, GetMessage(response.Content),
                            GetErrors(response.Content), response.Content);
                    default:
                        throw new ServerErrorException(5500, response.StatusCode, response.StatusDescription,
                            GetMessages(response.Content), response.Content);
                }
            }

            return Task.FromResult(responseContainer);
        }

        /// <summary>
        /// Reads the errors object as field name to message list; a missing field or unparsable
        /// body gives an empty dictionary.
        /// </summary>
        private static IDictionary<string, List<string>> GetErrors(string responseContent)
        {
            IDictionary<string, List<string>> parseResults = new Dictionary<string, List<string>>();
            try
            {
                var resObj = JObject.Parse(responseContent);
                if (resObj.ContainsKey(ERRORS_FIELD))
                {
                    parseResults =
                        JsonConvert.DeserializeObject<IDictionary<string, List<string>>>(
                            resObj[ERRORS_FIELD].ToString());
                }
            }
            catch (Exception)
            {
                //Do nothing
            }

            return parseResults;
        }

        private static IList<string> GetMessages(string responseContent)
        {
            IList<string> parseResults = new List<string>();
            try
            {
                var resObj = JObject.Parse(responseContent);
                if (resObj.ContainsKey(MESSAGES_FIELD))
                {
                    parseResults = JsonConvert.DeserializeObject<IList<string>>(resObj[MESSAGES_FIELD].ToString());
                }
            }
            catch (Exception e)
            {
                // A parse failure returns a one-item list describing it instead of throwing, so
                // the status exception is still raised.
                parseResults.Add("Error parsing messages: " + e.Message);
            }

            return parseResults;
        }

        /// <summary>
        /// Returns the message field as text, an empty string when absent, or an error description
        /// when the body is not JSON.
        /// </summary>
        private static string GetMessage(string responseContent)
        {
            string parseResults = "";
            try
            {
                var resObj = JObject.Parse(responseContent);
                if (resObj.ContainsKey(MESSAGE_FIELD))
                {
                    parseResults = resObj[MESSAGE_FIELD].ToString();
                }
            }
            catch (Exception e)
            {
                parseResults = "Error parsing message: " + e.Message;
            }

            return parseResults;
        }

        /// <summary>
        /// Uses T's TypeDescriptor converter with invariant culture, so "3.5" becomes 3.5 for a
        /// double on any device locale; a failed conversion throws out of Execute unwrapped.
        /// </summary>
        private static T TryParse<T>(string inValue)
        {
            var converter = TypeDescriptor.GetConverter(typeof(T));
            return (T) converter.ConvertFromString(null, CultureInfo.InvariantCulture, inValue);
        }
    }
}
