/*
 * Converts a popular-pharmacy authorization model into the infrastructure Autorizacao. The header
 * fields are copied from the model, and the medicine list comes from the request. That list is
 * then replaced by what ObterMedicamentosAutorizados returns for the request.
 */
using MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular;
using System.Linq;

namespace TalriBex.Framework.Projections.FarmaciasPopulares
{
    public static class AutorizacaoProjection
    {
        public static Autorizacao Morfar(this Models.FarmaciasPopulares.Objects.Autorizacao autorizacao, Solicitacao solicitacao)
        {
            var informacoesAutorizacao = new Autorizacao
            {
                SolicitacaoFarmacia = autorizacao.SolicitacaoFarmacia,
                DescricaoMensagem = autorizacao.DescricaoMensagem,
                AutorizacaoSolicitacao = autorizacao.AutorizacaoSolicitacao,
                NomePessoa = autorizacao.NomePessoa,
                NumeroAutorizacao = autorizacao.NumeroAutorizacao,
                Medicamentos = solicitacao.Medicamentos
            };

            // Medicamentos is first set to every requested medicine. It is then overwritten with
            // the array built from ObterMedicamentosAutorizados, so the returned object carries
            // only that result.
            var medicamentosAutorizados = informacoesAutorizacao.ObterMedicamentosAutorizados(solicitacao);
            informacoesAutorizacao.Medicamentos = medicamentosAutorizados.ToArray();
            return informacoesAutorizacao;
        }
    }
}
