/*
 * Shared card-payment logic: ObterParcelas maps each transaction record in InformacoesTransacao to
 * one card receivable parcel, replacing the single-parcel ObterParcela path of ItemPagamento,
 * which throws here. Each conversion builds a card species, looks up the account relation on the
 * pre-fiscal document, and feeds document and transaction data into the parcel factory. Select
 * makes the result lazy, so the conversion reruns on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public abstract class ItemPagamentoCartaoBase<T> : ItemPagamento, IItemPagamentoCartao where T : IInformacaoTransacao
    {
        public abstract IEnumerable<T> InformacoesTransacao { get; protected set; }

        protected ItemPagamentoCartaoBase(int especiePagamentoEcf, decimal valor, decimal valorDigitado, IEnumerable<T> informacoesTransacao) 
            : base(especiePagamentoEcf, valor, valorDigitado)
        {
            // Assigns through the abstract property, so storage comes from the subclass override.
            // The parameterless constructor leaves it unset.
            InformacoesTransacao = informacoesTransacao;
        }

        public ItemPagamentoCartaoBase() { }

        /// <summary>
        /// Exposes the typed records as the common transaction interface for reporting; OfType also
        /// skips null entries.
        /// </summary>
        public virtual IEnumerable<IInformacaoTransacao> InformacoesTransacaoRelatorio => InformacoesTransacao.OfType<IInformacaoTransacao>();

        public override IEnumerable<ParcelaRecebimento> ObterParcelas(IPreDocumentoFiscal preDocumentoFiscal, EspeciePagamento especiePagamento)
        {
            // Yields one parcel per transaction, in the same order.
            return InformacoesTransacao.Select(informacaoTransacaoTef => TransformarInformacaoTransacaoTefEmParcelaRecebimentoCartao(preDocumentoFiscal, informacaoTransacaoTef));
        }

        private ParcelaRecebimento TransformarInformacaoTransacaoTefEmParcelaRecebimentoCartao(IPreDocumentoFiscal preDocumentoFiscal, IInformacaoTransacao informacaoTransacaoTef)
        {
            var descricaoParcelaRecebimento = "Gerado pelo sistema";

            // The default description is replaced only when an authorization code is present; for
            // example, code 123456 gives "Código autorização: 123456".
            if (!string.IsNullOrEmpty(informacaoTransacaoTef.CodigoAutorizacaoTransacao))
                descricaoParcelaRecebimento = string.Format("Código autorização: {0}", informacaoTransacaoTef.CodigoAutorizacaoTransacao);

            var pessoa = informacaoTransacaoTef.ObterPessoa(preDocumentoFiscal.Pessoa);

            // The first flag is true whenever the record is not an InformacaoTransacaoTef, and
            // Debito chooses between the debit and credit card types.
            var especiePagamentoCartao = new EspeciePagamentoCartao(
                !(informacaoTransacaoTef is InformacaoTransacaoTef),
                informacaoTransacaoTef.Debito ? TipoCartao.Debito : TipoCartao.Credito,
                informacaoTransacaoTef.Rede,
                informacaoTransacaoTef.CodigoAutorizacaoTransacao,
                pessoa);

            // The species' own code plus the transaction's administrator reference select the
            // relation whose plan, cost center and account feed the parcel.
            var relacaoEspecieConta = preDocumentoFiscal.ObterRelacaoEspecieConta(especiePagamentoCartao.Codigo, informacaoTransacaoTef.AdministradoraReferencia);

            return FluentFactory<ParcelaFactory>.Init().SetarDescricao(descricaoParcelaRecebimento)
                .SetarDocumento(preDocumentoFiscal.RetornarNumeroDocumento().ToString())
                .SetarPessoa(pessoa)
                .SetarEspeciePagamento(especiePagamentoCartao)
                .SetarNomeUsuario(preDocumentoFiscal.NomeUsuario)
                .SetarEmpresa(preDocumentoFiscal.Empresa)
                .SetarPlanoConta(relacaoEspecieConta.PlanoConta ?? preDocumentoFiscal.PlanoConta)
                .SetarCentroCusto(relacaoEspecieConta.CentroCusto ?? preDocumentoFiscal.CentroCusto)
                .SetarConta(relacaoEspecieConta.Conta)
                .SetarTaxaRede(informacaoTransacaoTef.Taxa)
                .SetarDescricaoRede(informacaoTransacaoTef.Rede)
                .SetarIsCarteiraDigital(false)
                .SetarPessoaDocumentoFiscalReferencia(((EntityBase)preDocumentoFiscal.Pessoa)?.Id ?? MongoDB.Bson.ObjectId.Empty)
                .SetarPessoaDocumentoFiscalNome(preDocumentoFiscal.Pessoa?.Nome ?? string.Empty)
                .SetarVencimento(preDocumentoFiscal.RetornarDataInicioEmissao())
                .SetarDataEmissao(preDocumentoFiscal.RetornarDataInicioEmissao())
                .SetarValor(informacaoTransacaoTef.ValorTotal)
                .Criar() as ParcelaRecebimentoCartao;
        }

        protected override ParcelaRecebimento ObterParcela(IPreDocumentoFiscal preDocumentoFiscal)
        {
            throw new System.NotSupportedException();
        }
    }
}
