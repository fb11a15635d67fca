/*
 * Builds FarmaciaPopularConversao models from service-layer requests. Each request supplies its
 * Id, the seller user's PessoaId, the request data and one entry per medicine. It then adds the
 * optional stages found along the chain authorization → confirmation → confirmation authorization
 * → receipt → reversal. A stage is set only when every link leading to it is present. Errors are
 * logged with the request and rethrown with its Id in the message.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.FarmaciasPopulares;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.FarmaciasPopulares
{
    public static class FarmaciaPopularProjection
    {
        /// <summary>
        /// ToList projects all requests at once, so an exception comes out of this call and not
        /// during later enumeration.
        /// </summary>
        public static IEnumerable<FarmaciaPopularConversao> ProjectListModelAsConversao(this IEnumerable<ServiceG5.Objects.FarmaciaPopular.FarmaciaSolicitacao> solicitacoes)
            => solicitacoes.Select(ProjectModelAsConversao).ToList();

        static FarmaciaPopularConversao ProjectModelAsConversao(ServiceG5.Objects.FarmaciaPopular.FarmaciaSolicitacao solicitacao)
        {
            try
            {
                // This line uses plain member access, so FarmaciaSolicitacaoVendedor and
                // FarmaciaUsuario must not be null. A null there raises NullReferenceException,
                // which the catch below turns into the wrapped exception.
                var farmaciaUsuario = solicitacao.FarmaciaSolicitacaoVendedor.FarmaciaUsuario;
                var farmaciaAutorizacao = solicitacao.FarmaciaAutorizacao;
                var farmaciaConfirmacao = farmaciaAutorizacao?.FarmaciaConfirmacao;
                var farmaciaConfirmacaoAutorizacao = farmaciaConfirmacao?.ConfirmacaoAutorizacao;
                // Each step uses ?., so a missing earlier stage makes every later variable null.
                // For example, no Recebimento leaves both recebimento and estorno null, and their
                // setters are skipped.
                var farmaciaConfirmacaoRecebimento = farmaciaConfirmacaoAutorizacao?.Recebimento?.ConfirmacaoRecebimento;
                var farmaciaConfirmacaoEstorno = farmaciaConfirmacaoRecebimento?.Estorno?.ConfirmacaoEstorno;

                var farmaciaPopular = new FarmaciaPopularConversao();
                farmaciaPopular.SetarFarmaciaPopular(solicitacao.Id, farmaciaUsuario.PessoaId);
                farmaciaPopular.SetarSolicitacao(solicitacao.CodigoSolicitacao, solicitacao.CrmMedico, solicitacao.UfCrmMedico, solicitacao.CpfPaciente, solicitacao.DataEmissaoReceita, solicitacao.DnaEstacao);

                foreach (var medicamento in solicitacao.Medicamentos)
                {
                    // string.Empty and the 0.00M values are fixed arguments that no medicine
                    // property feeds.
                    farmaciaPopular.AdicionarMedicamentoSolicitacao(medicamento.CodigoBarras, medicamento.CodigoAutorizacaoEstorno, medicamento.CodigoAutorizacaoMedicamento,
                        medicamento.QuantidadeAutorizada, medicamento.QuantidadeDevolvida, medicamento.QuantidadeEstornada, medicamento.QuantidadePrescrita, medicamento.QuantidadeSolicitada,
                        medicamento.QuantidadeUnidade, string.Empty, medicamento.PrecoMinisterioSaude, medicamento.PrecoPaciente,
                        0.00M, medicamento.PrecoVenda, 0.00M, 0.00M, medicamento.ProdutoEServicoId);
                }

                if (farmaciaConfirmacao.IsNotNull())
                {
                    // NumeroCupom is converted with ToLong before it is stored.
                    farmaciaPopular.SetarConfirmacao(farmaciaConfirmacao.NumeroCupom.ToLong());
                }

                if (farmaciaAutorizacao.IsNotNull())
                {
                    farmaciaPopular.SetarAutorizacao(farmaciaAutorizacao.CodigoSolicitacao, farmaciaAutorizacao.MensagemRetorno, farmaciaAutorizacao.CodigoRetorno, farmaciaAutorizacao.NomeParticipante, farmaciaAutorizacao.CodigoAutorizacao);
                }

                // Reached only when the authorization and its FarmaciaConfirmacao both exist.
                if (farmaciaConfirmacaoAutorizacao.IsNotNull())
                {
                    farmaciaPopular.SetarConfirmacaoAutorizacao(farmaciaConfirmacaoAutorizacao.CodigoSolicitacao, farmaciaConfirmacaoAutorizacao.MensagemRetorno, farmaciaConfirmacaoAutorizacao.CodigoRetorno, farmaciaConfirmacaoAutorizacao.NomeParticipante, farmaciaConfirmacaoAutorizacao.CodigoAutorizacao, farmaciaConfirmacaoAutorizacao.NumeroCupom, farmaciaConfirmacaoAutorizacao.StatusConfirmacao);
                }

                if (farmaciaConfirmacaoRecebimento.IsNotNull())
                {
                    farmaciaPopular.SetarConfirmacaoRecebimento(farmaciaConfirmacaoRecebimento.CodigoRetorno, farmaciaConfirmacaoRecebimento.CupomVinculado, farmaciaConfirmacaoRecebimento.MensagemRetorno, farmaciaConfirmacaoRecebimento.CodigoAutorizacao, farmaciaConfirmacaoRecebimento.StatusRecebimento);
                }

                // Set only when the full chain down to Estorno.ConfirmacaoEstorno is present.
                if (farmaciaConfirmacaoEstorno.IsNotNull())
                {
                    farmaciaPopular.SetarConfirmacaoEstorno(farmaciaConfirmacaoEstorno.CodigoRetorno, farmaciaConfirmacaoEstorno.MensagemRetorno, farmaciaConfirmacaoEstorno.CodigoEstorno);
                }

                return farmaciaPopular;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(solicitacao);
                throw new Exception($"{ex.Message} - Id Fármcia Solicitação - {solicitacao.Id}", ex.InnerException);
            }
        }
    }
}
