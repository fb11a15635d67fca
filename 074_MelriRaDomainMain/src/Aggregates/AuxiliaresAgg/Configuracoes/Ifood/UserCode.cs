/*
 * Declares a text setting labelled "Código de autorização", which Ifood trims and passes on as the
 * authorization code.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood
{
    public class UserCode : Texto
    {
        public UserCode(string valor) : base(valor, "Código de autorização") { }
        public UserCode() { }
    }
}
