/*
 * Builds the infrastructure ConfirmacaoAutorizacao from the framework confirmation model. The
 * caller's medicine array is passed straight through, and the remaining fields are copied into the
 * constructor's positional arguments.
 */
using TalriBex.Framework.Models.FarmaciasPopulares.Objects;
using Medicamento = MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular.Medicamento;

namespace TalriBex.Framework.Projections.FarmaciasPopulares
{
    public static class ConfirmacaoAutorizacaoProjection
    {
        public static MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular.ConfirmacaoAutorizacao Morfar(this ConfirmacaoAutorizacao confirmacaoAutorizacao, Medicamento[] medicamentos)
        {
            // Arguments are positional, so their order must match the infrastructure constructor.
            // Swapping two fields of the same type would still compile but store the values in the
            // wrong places.
            return new MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular.ConfirmacaoAutorizacao(
                medicamentos,
                confirmacaoAutorizacao.SolicitacaoFarmacia,
                confirmacaoAutorizacao.DescricaoMensagemErro,
                confirmacaoAutorizacao.AutorizacaoSolicitacao,
                confirmacaoAutorizacao.NomePessoa,
                confirmacaoAutorizacao.Autorizacao,
                confirmacaoAutorizacao.CupomFiscal,
                confirmacaoAutorizacao.StatusConfirmacao);
        }
    }
}
