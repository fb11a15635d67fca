/*
 * Rebuilds a FarmaciaPopular aggregate from a FarmaciaPopularConversao. The solicitation data, the
 * selected company and the resolved user go into the factory first. The optional stages are then
 * applied to the created aggregate in this order: authorization, confirmation, receipt and
 * reversal. Each stage is skipped when its part of the conversion is the matching Null object. The
 * authorization, receipt and reversal confirmations are mapped against medication lists taken from
 * objects the aggregate holds or generates, not from the input.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Entidades;
using TalriBex.Framework.Models.FarmaciasPopulares;
using TalriBex.Framework.Models.FarmaciasPopulares.Objects;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FarmaciasPopulares;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.FarmaciasPopulares
{
    public static class FarmaciaPopularProjection
    {
        public static FarmaciaPopular RetornaObjetoFarmaciaPopular(this FarmaciaPopularConversao farmaciaPopularConversao)
        {
            // The aggregate must exist before the stages below run, since GerarESetarAutorizacao
            // reads farmaciaPopular.Solicitacao from it.
            var farmaciaPopular = FluentFactory<FarmaciaPopularFactory>.Init()
                                                                       .SetarEmpresaReferencia(InformacaoPadrao.EmpresaSelecionada.Id.ToString())
                                                                       .SetarEmpresaCnpj(InformacaoPadrao.EmpresaSelecionada.CpfCnpj)
                                                                       .SetarCodigo(farmaciaPopularConversao.Solicitacao.Codigo)
                                                                       .SetarPrescritorCrm(farmaciaPopularConversao.Solicitacao.PrescritorCrm)
                                                                       .SetarPrescritorUf(farmaciaPopularConversao.Solicitacao.PrescritorUf)
                                                                       .SetarPacienteCpf(farmaciaPopularConversao.Solicitacao.PacienteCpf)
                                                                       .SetarDataPrescricao(farmaciaPopularConversao.Solicitacao.DataPrescricao)
                                                                       .SetarDnaEstacao(farmaciaPopularConversao.Solicitacao.DnaEstacao)
                                                                       .AdicionarMedicamentos(MedicamentoProjection.MorfarCollection(farmaciaPopularConversao.Solicitacao.Medicamentos))
                                                                       .SetarUsuarioReferencia(ObterUsuario(farmaciaPopularConversao.PessoaUsuario))
                                                                       .Criar();

            // These stages all act on the same aggregate in sequence, so each one sees the state
            // left by the calls before it.
            GerarESetarAutorizacao(farmaciaPopular, farmaciaPopularConversao);
            GerarConfirmacao(farmaciaPopular, farmaciaPopularConversao.Confirmacao);
            GerarESetarRecebimento(farmaciaPopular, farmaciaPopularConversao.ConfirmacaoRecebimento);
            GerarESetarEstorno(farmaciaPopular, farmaciaPopularConversao.ConfirmacaoEstorno);
            return farmaciaPopular;
        }

        private static string ObterUsuario(Model pessoa)
        {
            // Takes the first user registered for the person's Id in InformacaoPadrao.Usuarios.
            // When that sequence is empty, FirstOrDefault gives null and the method returns null
            // instead of an id string.
            var usuarioBase = InformacaoPadrao.Usuarios[pessoa.Id].FirstOrDefault();
            return usuarioBase?.Id.ToString();
        }

        private static void GerarConfirmacao(FarmaciaPopular farmaciaPopular, Confirmacao confirmacao)
        {
            // A Null-object confirmation leaves the aggregate without a confirmation number.
            if (confirmacao.Is<ConfirmacaoNull>()) return;
            farmaciaPopular.GerarConfirmacao(confirmacao.Numero);
        }

        private static void GerarESetarAutorizacao(FarmaciaPopular farmaciaPopular, FarmaciaPopularConversao farmaciaPopularConversao)
        {
            // Only the Autorizacao is checked for its Null object. Once an authorization exists,
            // its confirmation is always mapped, against the medications of the authorization just
            // built rather than those of the input.
            if (farmaciaPopularConversao.Autorizacao.Is<AutorizacaoNull>()) return;

            var autorizacao = AutorizacaoProjection.Morfar(farmaciaPopularConversao.Autorizacao, farmaciaPopular.Solicitacao);
            farmaciaPopular.AdicionarAutorizacao(autorizacao);

            farmaciaPopular.AdicionarConfirmacaoAutorizacao(ConfirmacaoAutorizacaoProjection.Morfar(farmaciaPopularConversao.ConfirmacaoAutorizacao, autorizacao.Medicamentos));
        }

        private static void GerarESetarRecebimento(FarmaciaPopular farmaciaPopular, ConfirmacaoRecebimento confirmacaoRecebimento)
        {
            if (confirmacaoRecebimento.Is<ConfirmacaoRecebimentoNull>()) return;

            // The receipt is created by the aggregate itself, and the confirmation's medications
            // are then matched to the list that receipt returns.
            var recebimento = farmaciaPopular.GerarRecebimento();

            var confirmacaoRecebimentoProjeto = ConfirmacaoRecebimentoProjection.Morfar(confirmacaoRecebimento, recebimento.Medicamentos);
            farmaciaPopular.AdicionarConfirmacaoRecebimento(confirmacaoRecebimentoProjeto);
        }

        private static void GerarESetarEstorno(FarmaciaPopular farmaciaPopular, ConfirmacaoEstorno confirmacaoEstorno)
        {
            if (confirmacaoEstorno.Is<ConfirmacaoEstornoNull>()) return;

            // As with the receipt, the reversal is generated by the aggregate first so that its
            // Medicamentos can feed ConfirmacaoEstornoProjection.
            var estorno = farmaciaPopular.GerarEstorno();

            farmaciaPopular.AdicionarConfirmacaoEstorno(ConfirmacaoEstornoProjection.Morfar(confirmacaoEstorno, estorno.Medicamentos));
        }
    }
}
