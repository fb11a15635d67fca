/*
 * Wraps one ApiParametrizaSoftService so a single instance can be kept per company and read back
 * through Api.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Service.ParametrizaSoft;

namespace MelriRa.Domain.Main.Services.CadastrosSer
{
    public class ApiParametrizaSoftServiceEmpresa
    {
        private readonly ApiParametrizaSoftService _api;

        public ApiParametrizaSoftServiceEmpresa(ApiParametrizaSoftService api)
        {
            _api = api;
        }
        public virtual ApiParametrizaSoftService Api { get { return _api; } }

        /// <summary>
        /// Leaves the field unset, so Api then returns null.
        /// </summary>
        public ApiParametrizaSoftServiceEmpresa()
        {
        }
    }
}
