/*
 * Projects a framework delivery-person model to a domain Entregador. An object is returned only
 * when the Is<EntregadorNull>() check fails and the caller's tipoEntregador flag is true;
 * otherwise the result is null.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class EntregadorProjection
    {
        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Entregador Morfar(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Entregador entregador, bool tipoEntregador)
        {
            if (!entregador.Is<EntregadorNull>())
            {
                if (tipoEntregador)
                {
                    // No fields of entregador reach the factory, so the input decides only whether
                    // an object exists.
                    return FluentFactory<EntregadorFactory>.Init()
                        .Criar();
                }
            }

            return null;
        }
    }
}
