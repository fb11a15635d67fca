/*
 * Builds a receivable installment (ParcelaRecebimento) for a bank-deposit payment item.
 * ObterParcela takes the document number, person, dates, user and company from the pre-fiscal
 * document, and the item's own Valor and EspeciePagamento. It takes the chart of accounts, cost
 * center and account from the document's relation for the species code when there is one.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class ItemPagamentoDepositoBancario : ItemPagamento
    {
        /// <summary>
        /// Passes the fixed code 11 as the first argument to the ItemPagamento constructor, with
        /// the amount and the amount as typed unchanged.
        /// </summary>
        public ItemPagamentoDepositoBancario(decimal valor, decimal valorDigitado)
            : base(11, valor, valorDigitado)
        {
            
        }

        public ItemPagamentoDepositoBancario()
        {
        }

        /// <summary>
        /// If the relation lookup returns null, the null-conditional reads yield null. PlanoConta
        /// and CentroCusto then fall back to the document's own values, while Conta is set to null.
        /// The due date and the issue date both take the document's emission start date. The
        /// as-cast yields null if Criar builds any type other than ParcelaRecebimento.
        /// </summary>
        protected override ParcelaRecebimento ObterParcela(IPreDocumentoFiscal preDocumentoFiscal)
        {
            var relacaoEspeciePagamento = preDocumentoFiscal.ObterRelacaoEspecieConta(EspeciePagamento.Codigo, string.Empty);
            
            return ((ParcelaFactory)ParcelaFactory.Init().SetarDescricao("Gerado pelo sistema")
                                                    .SetarDocumento(preDocumentoFiscal.RetornarNumeroDocumento().ToString())
                                                    .SetarPessoa(preDocumentoFiscal.Pessoa)
                                                    .SetarVencimento(preDocumentoFiscal.RetornarDataInicioEmissao())
                                                    .SetarDataEmissao(preDocumentoFiscal.RetornarDataInicioEmissao())
                                                    .SetarValor(Valor)
                                                    .SetarEspeciePagamento(EspeciePagamento)
                                                    .SetarNomeUsuario(preDocumentoFiscal.NomeUsuario)
                                                    .SetarEmpresa(preDocumentoFiscal.Empresa)
                                                    .SetarPlanoConta(relacaoEspeciePagamento?.PlanoConta ?? preDocumentoFiscal.PlanoConta)
                                                    .SetarCentroCusto(relacaoEspeciePagamento?.CentroCusto ?? preDocumentoFiscal.CentroCusto)
                                                    .SetarConta(relacaoEspeciePagamento?.Conta))
                                                    .Criar() as ParcelaRecebimento;
        }
    }
}
