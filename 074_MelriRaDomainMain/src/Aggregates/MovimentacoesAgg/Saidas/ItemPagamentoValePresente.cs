/*
 * Turns a payment item paid with ValePresente identifiers into a receivable installment. The
 * constructor hands code 23 and both amounts to ItemPagamento and keeps the identifier strings.
 * ObterParcela, which overrides the base, looks up the RelacaoEspecieConta for the same code on
 * the pre-fiscal document and fills a ParcelaFactory through its fluent setters before calling
 * Criar.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class ItemPagamentoValePresente : ItemPagamento
    {
        /// <summary>
        /// The strings are stored exactly as given and are not converted here; the constructor does
        /// not check them for null or duplicates.
        /// </summary>
        private readonly IEnumerable<string> _valePresenteId;

        public ItemPagamentoValePresente(IEnumerable<string> valePresenteId, decimal valor, decimal valorDigitado) : base(23, valor, valorDigitado)
        {
            _valePresenteId = valePresenteId;
        }
        
        protected override ParcelaRecebimento ObterParcela(IPreDocumentoFiscal preDocumentoFiscal)
        {
            // Uses the same code 23 that the constructor passes to the base class, so the account
            // relation matches this kind of payment.
            RelacaoEspecieConta relacaoEspecieConta = preDocumentoFiscal.ObterRelacaoEspecieConta(23, string.Empty);

            return FluentFactory<ParcelaFactory>.Init().
                SetarDescricao("Gerado pelo sistema").
                SetarDocumento(preDocumentoFiscal.RetornarNumeroDocumento().ToString()).
                SetarPessoa(preDocumentoFiscal.Pessoa).
                SetarVencimento(preDocumentoFiscal.RetornarDataInicioEmissao()).
                SetarDataEmissao(preDocumentoFiscal.RetornarDataInicioEmissao()).
                SetarValor(Valor).
                SetarEspeciePagamento(new EspeciePagamentoValePresente(_valePresenteId.Select(x => HelperObjectId.TryParseReferencia(x)), true)).
                SetarNomeUsuario(preDocumentoFiscal.NomeUsuario).
                SetarEmpresa(preDocumentoFiscal.Empresa).
                SetarPlanoConta(relacaoEspecieConta.PlanoConta ?? preDocumentoFiscal.PlanoConta).
                SetarCentroCusto(relacaoEspecieConta.CentroCusto ?? preDocumentoFiscal.CentroCusto).
                SetarConta(relacaoEspecieConta.Conta).
                Criar() as ParcelaRecebimento;
        }

        /// <summary>
        /// Returns the stored sequence itself, so callers see the same strings that ObterParcela
        /// converts.
        /// </summary>
        public virtual IEnumerable<string> GetValePresenteId()
        {
            return _valePresenteId;
        }

        /// <summary>
        /// This constructor does not set _valePresenteId, so the field stays null.
        /// </summary>
        public ItemPagamentoValePresente()
        {
        }
    }
}
