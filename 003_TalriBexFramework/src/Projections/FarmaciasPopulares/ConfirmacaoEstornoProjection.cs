/*
 * Builds the infrastructure ConfirmacaoEstorno from the framework reversal confirmation. It takes
 * the caller's medicine array plus the error message, reversal situation and Estorno fields.
 */
using TalriBex.Framework.Models.FarmaciasPopulares.Objects;
using Medicamento = MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular.Medicamento;

namespace TalriBex.Framework.Projections.FarmaciasPopulares
{
    public static class ConfirmacaoEstornoProjection
    {
        public static MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular.ConfirmacaoEstorno Morfar(this ConfirmacaoEstorno confirmacaoEstorno, Medicamento[] medicamentos)
        {
            // The order of the positional arguments must match the infrastructure constructor;
            // values of the same type could be swapped without a compile error.
            return new MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular.ConfirmacaoEstorno(
                medicamentos,
                confirmacaoEstorno.DescricaoMensagemErro,
                confirmacaoEstorno.SituacaoEstorno,
                confirmacaoEstorno.Estorno);
        }
    }
}
