/*
 * Carries a success flag and a list of messages read from JSON; Success can also be set inside
 * this assembly, while Messages is only filled by Newtonsoft through its private setter.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models
{
    public class GenericResponse : BaseModel
    {
        private bool _success;
        [JsonProperty]
        public bool Success
        {
            get { return _success; }
            internal set { SetProperty(ref _success, value); }
        }
        private List<string> _messages;

        [JsonProperty]
        public List<string> Messages
        {
            get { return _messages; }
            private set { SetProperty(ref _messages, value); }
        }
    }
}
