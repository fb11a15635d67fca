/*
 * Carries a user's login data, discount limit and per-company profiles to the mobile client.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class UsuarioMobileDto : EntityDto
    {
        public string Nome { get; set; } = string.Empty;

        public string AcessoAlternativo { get; set; } = string.Empty;

        public string Senha { get; set; } = string.Empty;

        public string PessoaRereferencia { get; set; } = string.Empty;

        public decimal LimiteDesconto { get; set; }

        /// <summary>
        /// Defaults to an empty list, so enumeration works without a null check.
        /// </summary>
        public IEnumerable<PerfilEmpresaMobileDto> PerfisEmpresa { get; set; }
            = new List<PerfilEmpresaMobileDto>();
    }
}
