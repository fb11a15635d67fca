/*
 * Projects a framework Frentista model to the domain Frentista, carrying over only its Codigo.
 * Null is returned when the Is<FrentistaNull>() check succeeds or tipoFrentista is false.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class FrentistaProjection
    {
        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Frentista Morfar(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Frentista frentista, bool tipoFrentista)
        {
            if (!frentista.Is<FrentistaNull>())
            {
                if (tipoFrentista)
                {
                    // Codigo is the single field copied. PessoaProjection passes
                    // tipoCadastro.Frentista as the flag that gates this call.
                    return FluentFactory<FrentistaFactory>.Init()
                        .SetarCodigo(frentista.Codigo)
                        .Criar();
                }
            }

            return null;
        }
    }
}
