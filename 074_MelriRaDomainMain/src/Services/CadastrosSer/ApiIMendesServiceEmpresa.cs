/*
 * Wraps one ApiIMendesService so a single instance can be cached per company and read back through
 * Api.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;

namespace MelriRa.Domain.Main.Services.CadastrosSer
{
    public class ApiIMendesServiceEmpresa
    {
        private readonly ApiIMendesService _api;

        public ApiIMendesServiceEmpresa(ApiIMendesService api)
        {
            _api = api;
        }
        public virtual ApiIMendesService Api { get { return _api; } }

        /// <summary>
        /// Leaves the field unset, so Api returns null.
        /// </summary>
        public ApiIMendesServiceEmpresa()
        {
        }
    }
}
