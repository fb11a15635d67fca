/*
 * Turns a cheque payment item into a receivable installment: it picks the cheque's species or the
 * inherited one, fetches that species' account mapping from the pre-document by code, and has the
 * fluent factory build the installment from document data and this item's value.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class ItemPagamentoCheque : ItemPagamento
    {
        public virtual EspeciePagamentoCheque Cheque { get; protected set; }

        protected override ParcelaRecebimento ObterParcela(IPreDocumentoFiscal preDocumentoFiscal)
        {
            // Cheque and EspeciePagamento have different static types, so both are boxed to object
            // to allow ?? and the result is cast back; a null Cheque falls back to the inherited
            // species.
            var especiePagamento = (EspeciePagamento)((object)this.Cheque ?? this.EspeciePagamento);
            var relacaoEspecieConta = preDocumentoFiscal.ObterRelacaoEspecieConta(especiePagamento.Codigo, string.Empty);
            return FluentFactory<ParcelaFactory>.Init()
                .SetarDescricao("Gerado pelo sistema")
                .SetarDocumento(preDocumentoFiscal.RetornarNumeroDocumento().ToString())
                .SetarPessoa(preDocumentoFiscal.Pessoa)
                .SetarVencimento(preDocumentoFiscal.RetornarDataInicioEmissao())
                .SetarDataEmissao(preDocumentoFiscal.RetornarDataInicioEmissao())
                .SetarValor(this.Valor)
                .SetarEspeciePagamento(especiePagamento)
                .SetarNomeUsuario(preDocumentoFiscal.NomeUsuario)
                .SetarEmpresa(preDocumentoFiscal.Empresa)
                .SetarPlanoConta(relacaoEspecieConta.PlanoConta ?? preDocumentoFiscal.PlanoConta)
                .SetarCentroCusto(relacaoEspecieConta.CentroCusto ?? preDocumentoFiscal.CentroCusto)
                .SetarConta(relacaoEspecieConta.Conta)
                .Criar() as ParcelaRecebimento;
        }
    }
}
