/*
 * Produces a domain Transportadora only when the source is not the TransportadoraNull object and
 * tipoTransportadora is true; in every other case it returns null.
 */
using TalriBex.Framework.Helpers;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class TransportadoraProjection
    {
        public static Transportadora Morfar(this Models.Cadastros.Pessoas.Objects.Transportadora transportadora, bool tipoTransportadora)
        {
            // The factory is called with no setters, so no field of the source carrier is carried
            // into the result.
            return transportadora.Is<Models.Cadastros.Pessoas.Objects.TransportadoraNull>().IsFalse()
                && tipoTransportadora
                    ? FluentFactory<TransportadoraFactory>
                        .Init()
                        .Criar()
                    : null;
        }
    }
}
