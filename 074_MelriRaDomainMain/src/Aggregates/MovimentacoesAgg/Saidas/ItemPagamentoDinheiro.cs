/*
 * Builds a receivable installment for a cash payment item, in the same steps as the bank-deposit
 * item. The amount and species come from the item. The document number, person, dates, user and
 * company come from the pre-fiscal document. The accounting targets come from the document's
 * species-account relation, with the document's plan and cost center as fallback.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class ItemPagamentoDinheiro : ItemPagamento
    {
        /// <summary>
        /// The fixed code 1 goes to the base constructor as its first argument. valor and
        /// valorDigitado pass through unchanged.
        /// </summary>
        public ItemPagamentoDinheiro(decimal valor, decimal valorDigitado)
            : base(1, valor, valorDigitado)
        {
        }

        public ItemPagamentoDinheiro()
        {
        }

        protected override ParcelaRecebimento ObterParcela(IPreDocumentoFiscal preDocumentoFiscal)
        {
            // The lookup uses the species code with an empty string as its second argument. Its
            // result may be null, and the chain below handles that case.
            var relacaoEspeciePagamento = preDocumentoFiscal.ObterRelacaoEspecieConta(EspeciePagamento.Codigo, string.Empty);

            // The document number is turned into text for SetarDocumento. The chain's result is
            // cast to ParcelaFactory before Criar, and that cast throws if a setter returns
            // another type. If Criar's result is not a ParcelaRecebimento, the as-cast turns it
            // into null.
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
