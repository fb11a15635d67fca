/*
 * Declares a text setting labelled "Refresh token"; Ifood trims its value into the refresh token
 * of the credentials.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood
{
    public class RefreshToken : Texto
    {
        public RefreshToken(string valor) : base(valor, "Refresh token") { }
        public RefreshToken() { }
    }
}
