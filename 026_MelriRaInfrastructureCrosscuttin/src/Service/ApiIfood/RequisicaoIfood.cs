using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Service.IFood.Interfaces;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood
{
    /// <summary>
    /// A request to the marketplace API: the path it goes to (under the module's version) and the
    /// body it sends, which is the request itself unless the class says otherwise. Route values are
    /// kept out of the body with [JsonIgnore].
    /// </summary>
    public abstract class RequisicaoIfood : IIfoodEndpoint, IIfoodEndpointVersao
    {
        [JsonIgnore]
        public abstract string Endpoint { get; }

        public virtual string GetVersao()
        {
            return "v1.0";
        }

        public virtual object ObterCorpo()
        {
            return this;
        }

        /// <summary>
        /// Form fields, for the requests that the API takes as a form instead of JSON; null for JSON.
        /// </summary>
        public virtual IDictionary<string, string> ObterCamposFormulario()
        {
            return null;
        }
    }
}
