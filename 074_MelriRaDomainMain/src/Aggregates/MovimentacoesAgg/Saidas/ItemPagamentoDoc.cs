/*
 * Defines the payment item for the Doc payment species, which is also what
 * ItemPagamentoFactory.Criar returns for that code. Its one behaviour is building the receipt
 * installment for a pre-fiscal document. The installment's accounts come from the relation
 * configured for this item's payment species, and the plan and cost centre fall back to the
 * document's own.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting;
#pragma warning disable 1591

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class ItemPagamentoDoc : ItemPagamento
    {
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemPagamentoDoc(decimal valor, decimal valorDigitado) : base(13, valor, valorDigitado)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemPagamentoDoc()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override ParcelaRecebimento ObterParcela(IPreDocumentoFiscal preDocumentoFiscal)
        {
            // The relation is looked up by this item's payment species code, with an empty string
            // as the second argument.
            RelacaoEspecieConta relacaoEspecieConta = preDocumentoFiscal.ObterRelacaoEspecieConta(this.EspeciePagamento.Codigo, string.Empty);
            // Due date and issue date are both the document's emission start date. Plan and cost
            // centre come from the relation when it has them and otherwise from the document, but
            // the account always comes from the relation. Because of the as cast, the method
            // returns null if the factory builds something other than a ParcelaRecebimento.
            return FluentFactory<ParcelaFactory>.Init().SetarDescricao("Gerado pelo sistema").SetarDocumento(preDocumentoFiscal.RetornarNumeroDocumento().ToString()).SetarPessoa(preDocumentoFiscal.Pessoa).SetarVencimento(preDocumentoFiscal.RetornarDataInicioEmissao()).SetarDataEmissao(preDocumentoFiscal.RetornarDataInicioEmissao()).SetarValor(this.Valor).SetarEspeciePagamento(this.EspeciePagamento).SetarNomeUsuario(preDocumentoFiscal.NomeUsuario).SetarEmpresa(preDocumentoFiscal.Empresa).SetarPlanoConta(relacaoEspecieConta.PlanoConta ?? preDocumentoFiscal.PlanoConta).SetarCentroCusto(relacaoEspecieConta.CentroCusto ?? preDocumentoFiscal.CentroCusto).SetarConta(relacaoEspecieConta.Conta).Criar() as ParcelaRecebimento;
        }
    }
}
