/*
 * Builds the infrastructure ConfirmacaoRecebimento from the framework receipt confirmation and the
 * medicine array supplied by the caller.
 */
using TalriBex.Framework.Models.FarmaciasPopulares.Objects;
using Medicamento = MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular.Medicamento;

namespace TalriBex.Framework.Projections.FarmaciasPopulares
{
    public static class ConfirmacaoRecebimentoProjection
    {
        public static MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular.ConfirmacaoRecebimento Morfar(this ConfirmacaoRecebimento confirmacaoRecebimento, Medicamento[] medicamentos)
        {
            // MensagemRetorno and StatusRecebimento are null-coalesced, so the constructor never
            // gets null for those two. CodigoRetorno, CupomVinculado and Autorizacao pass through
            // unchanged.
            return new MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular.ConfirmacaoRecebimento(
                medicamentos,
                confirmacaoRecebimento.CodigoRetorno,
                confirmacaoRecebimento.CupomVinculado,
                confirmacaoRecebimento.MensagemRetorno ?? string.Empty,
                confirmacaoRecebimento.Autorizacao,
                confirmacaoRecebimento.StatusRecebimento ?? string.Empty);
        }
    }
}
