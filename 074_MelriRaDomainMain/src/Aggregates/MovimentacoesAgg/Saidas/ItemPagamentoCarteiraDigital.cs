/*
 * Turns a digital-wallet payment item into receivable installments, one per stored transaction
 * record. The constructor fixes the payment kind to the digital-wallet code and keeps the
 * transaction list. ObterParcelas maps each record through CriarParcela. CriarParcela builds the
 * installment with the fluent parcel factory from the pre-fiscal document and that transaction.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class ItemPagamentoCarteiraDigital : ItemPagamento
    {
        /// <summary>
        /// The base class receives the digital-wallet enum value as the payment kind, so callers
        /// pass only the amounts and the transactions.
        /// </summary>
        public ItemPagamentoCarteiraDigital(decimal valor, decimal valorDigitado, IEnumerable<InformacaoTransacaoCarteiraDigital> informacoesTransacao) : base((int)EspeciePagamentoEnum.CarteiraDigital, valor, valorDigitado)
        {
            InformacoesTransacao = informacoesTransacao;
        }

        public virtual IEnumerable<InformacaoTransacaoCarteiraDigital> InformacoesTransacao { get; protected set; }

        public override IEnumerable<ParcelaRecebimento> ObterParcelas(IPreDocumentoFiscal preDocumentoFiscal, EspeciePagamento especiePagamento)
        {
            // Select is deferred, so CriarParcela runs again on each enumeration of the result; an
            // empty transaction list yields no installments.
            return InformacoesTransacao.Select(informacaoTransacao => CriarParcela(preDocumentoFiscal, informacaoTransacao));
        }

        private ParcelaRecebimento CriarParcela(IPreDocumentoFiscal preDocumentoFiscal, IInformacaoTransacao informacaoTransacao)
        {
            string descricao = "Recebimento com carteira digital";
            // The authorization code is appended only when it is non-empty and parses to a
            // positive integer, e.g. "123" gives "Recebimento com carteira digital. Código
            // autorização: 123", while "0" keeps the base text.
            if (!string.IsNullOrEmpty(informacaoTransacao.CodigoAutorizacaoTransacao)
                && HelperInteger.TryParseInteiro(informacaoTransacao.CodigoAutorizacaoTransacao) > 0)
            {
                descricao += string.Format(". Código autorização: {0}", informacaoTransacao.CodigoAutorizacaoTransacao);
            }

            var pessoa = informacaoTransacao.ObterPessoa(preDocumentoFiscal.Pessoa);
            var especiePagamento = new EspeciePagamentoValueObjectRepository().Dados.FirstOrDefault(especie => especie.Codigo == (int)EspeciePagamentoEnum.CarteiraDigital);
            // The account relation is picked by the digital-wallet kind code together with the
            // transaction's administrator reference.
            var relacaoEspecieConta = preDocumentoFiscal.ObterRelacaoEspecieConta(especiePagamento.Codigo, informacaoTransacao.AdministradoraReferencia);

            // Chart of accounts and cost center fall back to the document's own when the relation
            // leaves them null. Without a document person, the reference is ObjectId.Empty and the
            // name is empty. Due and issue dates both take the document's issue start date. The
            // amount is the transaction's ValorTotal, not the item's valor.
            return FluentFactory<ParcelaFactory>.Init()
                .SetarDescricao(descricao)
                .SetarDocumento(preDocumentoFiscal.RetornarNumeroDocumento().ToString())
                .SetarPessoa(pessoa)
                .SetarEspeciePagamento(especiePagamento)
                .SetarNomeUsuario(preDocumentoFiscal.NomeUsuario)
                .SetarEmpresa(preDocumentoFiscal.Empresa)
                .SetarPlanoConta(relacaoEspecieConta.PlanoConta ?? preDocumentoFiscal.PlanoConta)
                .SetarCentroCusto(relacaoEspecieConta.CentroCusto ?? preDocumentoFiscal.CentroCusto)
                .SetarConta(relacaoEspecieConta.Conta)
                .SetarTaxaRede(informacaoTransacao.Taxa)
                .SetarDescricaoRede(informacaoTransacao.Rede)
                .SetarIsCarteiraDigital(true)
                .SetarPessoaDocumentoFiscalReferencia(preDocumentoFiscal.Pessoa == null ? ObjectId.Empty : preDocumentoFiscal.Pessoa.Id)
                .SetarPessoaDocumentoFiscalNome(preDocumentoFiscal.Pessoa == null ? string.Empty : preDocumentoFiscal.Pessoa.Nome ?? string.Empty)
                .SetarVencimento(preDocumentoFiscal.RetornarDataInicioEmissao())
                .SetarDataEmissao(preDocumentoFiscal.RetornarDataInicioEmissao())
                .SetarValor(informacaoTransacao.ValorTotal)
                .Criar() as ParcelaRecebimentoCarteiraDigital;
        }

        /// <summary>
        /// Leaves InformacoesTransacao unset.
        /// </summary>
        public ItemPagamentoCarteiraDigital()
        { }
    }
}

#pragma warning restore 1591
