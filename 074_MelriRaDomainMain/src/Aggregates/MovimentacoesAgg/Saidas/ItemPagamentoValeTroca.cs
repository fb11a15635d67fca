/*
 * Turns a payment item for code 22 into a receivable installment. ObterParcela, which overrides
 * the base, uses the same code to find the RelacaoEspecieConta on the pre-fiscal document. It then
 * fills the fluent ParcelaFactory with the document's number, person, dates, user and company.
 * Unlike the ValePresente item, it passes on the EspeciePagamento inherited from ItemPagamento
 * instead of building one.
 */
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

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class ItemPagamentoValeTroca : ItemPagamento
    {
        public ItemPagamentoValeTroca(decimal valor, decimal valorDigitado) : base(22, valor, valorDigitado)
        {
        }

        protected override ParcelaRecebimento ObterParcela(IPreDocumentoFiscal preDocumentoFiscal)
        {
            // The code must match the 22 given to the base constructor, or the installment gets
            // accounts meant for another payment kind.
            RelacaoEspecieConta relacaoEspecieConta = preDocumentoFiscal.ObterRelacaoEspecieConta(22, string.Empty);

            return FluentFactory<ParcelaFactory>.Init().
                SetarDescricao("Gerado pelo sistema").
                SetarDocumento(preDocumentoFiscal.RetornarNumeroDocumento().ToString()).
                SetarPessoa(preDocumentoFiscal.Pessoa).
                SetarVencimento(preDocumentoFiscal.RetornarDataInicioEmissao()).
                SetarDataEmissao(preDocumentoFiscal.RetornarDataInicioEmissao()).
                SetarValor(Valor).
                SetarEspeciePagamento(EspeciePagamento).
                SetarNomeUsuario(preDocumentoFiscal.NomeUsuario).
                SetarEmpresa(preDocumentoFiscal.Empresa).
                SetarPlanoConta(relacaoEspecieConta.PlanoConta ?? preDocumentoFiscal.PlanoConta).
                SetarCentroCusto(relacaoEspecieConta.CentroCusto ?? preDocumentoFiscal.CentroCusto).
                SetarConta(relacaoEspecieConta.Conta).
                Criar() as ParcelaRecebimento;
        }

        public ItemPagamentoValeTroca()
        {
        }
    }
}
