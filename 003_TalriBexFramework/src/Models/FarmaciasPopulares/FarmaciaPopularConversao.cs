/*
 * Gathers a popular-pharmacy sale step by step. SetarFarmaciaPopular resolves the operator from
 * the converted people, SetarSolicitacao replaces the request, and AdicionarMedicamentoSolicitacao
 * appends medicines to whichever request is current. Each stage method builds one new answer
 * object and replaces the previous one whole. The medicines live inside the request, so
 * SetarSolicitacao has to run before any medicine is added.
 */
using System;
using System.Linq;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.FarmaciasPopulares.Objects;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.FarmaciasPopulares
{
    /// <summary>
    /// A popular-pharmacy sale: the request with its medicines and each stage the programme
    /// answered (authorisation, its confirmation, the sale's confirmation, the receipt and the
    /// reversal); a stage never reached keeps its Null object.
    /// </summary>
    public class FarmaciaPopularConversao
    {
        public void SetarFarmaciaPopular(int id, int idPessoaUsuario)
        {
            Id = id;
            // SingleOrDefault passes null to Pessoa when no converted person has this id, and it
            // throws when more than one does.
            PessoaUsuario = new Pessoa(InformacaoPropriedade.Pessoas[idPessoaUsuario].SingleOrDefault());
        }

        public void SetarSolicitacao(string codigo, string prescritorCrm, string prescritorUf, string pacienteCpf, DateTime dataPrescricao,
            string dnaEstacao)
        {
            // The whole request is replaced, including its Medicamentos list, so medicines added
            // before this call are dropped with the old request.
            Solicitacao = new Solicitacao(codigo, prescritorCrm, prescritorUf, pacienteCpf, dataPrescricao, dnaEstacao);
        }

        public void AdicionarMedicamentoSolicitacao(string codigoBarra, string autorizacaoEstorno, string autorizacaoMedicamento,
            decimal quantidadeAutorizada, decimal quantidadeDevolvida, decimal quantidadeEstornada, decimal quantidadePrescrita,
            decimal quantidadeSolicitada, decimal quantidadeInformada, string statusTransacao, decimal valorPrecoSubsidiadoMs,
            decimal valorPrecoSubsidiadoPaciente, decimal valorPrecoSubsidiadoPacientePosEstorno, decimal valorPrecoVenda,
            decimal valorSubsidiadoMsPosEstorno, decimal valorTotalVendaPosEstorno, int idProdutoServico)
        {
            // The medicine is added to the current request. Before SetarSolicitacao runs, that is
            // the placeholder from the initializer, and SetarSolicitacao later discards it.
            Solicitacao.Medicamentos.Add(new Medicamento(codigoBarra, autorizacaoEstorno, autorizacaoMedicamento, quantidadeAutorizada,
                quantidadeDevolvida, quantidadeEstornada, quantidadePrescrita, quantidadeSolicitada, quantidadeInformada, statusTransacao,
                valorPrecoSubsidiadoMs, valorPrecoSubsidiadoPaciente, valorPrecoSubsidiadoPacientePosEstorno, valorPrecoVenda,
                valorSubsidiadoMsPosEstorno, valorTotalVendaPosEstorno, idProdutoServico));
        }

        public void SetarConfirmacao(long numero)
        {
            Confirmacao = new Confirmacao(numero);
        }

        public void SetarAutorizacao(string solicitacaoFarmacia, string descricaoMensagem, string autorizacaoSolicitacao, string nomePessoa,
            string numeroAutorizacao)
        {
            Autorizacao = new Autorizacao(solicitacaoFarmacia, descricaoMensagem, autorizacaoSolicitacao, nomePessoa, numeroAutorizacao);
        }

        public void SetarConfirmacaoAutorizacao(string solicitacaoFarmacia, string descricaoMensagemErro, string autorizacaoSolicitacao,
            string nomePessoa, string autorizacao, string cupomFiscal, string statusConfirmacao)
        {
            ConfirmacaoAutorizacao = new ConfirmacaoAutorizacao(solicitacaoFarmacia, descricaoMensagemErro, autorizacaoSolicitacao,
                nomePessoa, autorizacao, cupomFiscal, statusConfirmacao);
        }

        public void SetarConfirmacaoRecebimento(string codigoRetorno, string cupomVinculado, string mensagemRetorno, string autorizacao,
            string statusRecebimento)
        {
            ConfirmacaoRecebimento = new ConfirmacaoRecebimento(codigoRetorno, cupomVinculado, mensagemRetorno, autorizacao, statusRecebimento);
        }

        public void SetarConfirmacaoEstorno(string codigoRetorno, string mensagemRetorno, string codigoEstorno)
        {
            // The arguments are passed by position: the return code becomes the reversal's
            // SituacaoEstorno and the return message becomes its DescricaoMensagemErro.
            ConfirmacaoEstorno = new ConfirmacaoEstorno(codigoRetorno, mensagemRetorno, codigoEstorno);
        }

        public int Id { get; private set; }
        /// <summary>
        /// Stays PessoaNull until SetarFarmaciaPopular runs.
        /// </summary>
        public Pessoa PessoaUsuario { get; private set; } = new PessoaNull();
        /// <summary>
        /// The default request is a plain Solicitacao with null texts and DateTime.MinValue, not a
        /// Null subclass, so its Medicamentos list can take items from the start.
        /// </summary>
        public Solicitacao Solicitacao { get; private set; } = new Solicitacao(null, null, null, null, DateTime.MinValue, null);
        public Confirmacao Confirmacao { get; private set; } = new ConfirmacaoNull();
        public Autorizacao Autorizacao { get; private set; } = new AutorizacaoNull();
        public ConfirmacaoAutorizacao ConfirmacaoAutorizacao { get; private set; } = new ConfirmacaoAutorizacaoNull();
        public ConfirmacaoRecebimento ConfirmacaoRecebimento { get; private set; } = new ConfirmacaoRecebimentoNull();
        public ConfirmacaoEstorno ConfirmacaoEstorno { get; private set; } = new ConfirmacaoEstornoNull();
    }
}
