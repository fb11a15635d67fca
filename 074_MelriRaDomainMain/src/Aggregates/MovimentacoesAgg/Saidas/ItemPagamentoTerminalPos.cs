/*
 * Turns a payment item taken at a POS terminal into receivable installments, one per recorded
 * transaction. The constructor keeps the transaction sequence, and ObterParcelas maps each
 * transaction through ObterParcelaRecebimento. That method branches on whether the transaction is
 * a digital wallet or a debit/credit card. Each branch resolves the paying person, picks a payment
 * species, looks up the species-to-account relation on the pre fiscal document, and feeds a fluent
 * ParcelaFactory chain that copies document data, fee, network and amount into the installment.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    /// <summary>
    /// Payment item subtype whose constructor passes a fixed 27 as the first base argument, ahead
    /// of the amounts.
    /// </summary>
    public class ItemPagamentoTerminalPos : ItemPagamento
    {
        #region Propriedades

        /// <summary>
        /// One entry per terminal transaction; each entry yields exactly one installment in
        /// ObterParcelas. The protected setter limits replacement to this type and its subclasses.
        /// </summary>
        public virtual IEnumerable<PagamentoTransacao> PagamentosTransacoes { get; protected set; }

        #endregion

        #region Construtores

        /// <summary>
        /// valor and valorDigitado go to the base constructor; the transaction sequence is stored
        /// by reference, so later changes to a mutable source collection show up in ObterParcelas.
        /// </summary>
        public ItemPagamentoTerminalPos(decimal valor, decimal valorDigitado, IEnumerable<PagamentoTransacao> pagamentosTransacoes) : base(27, valor, valorDigitado)
        {
            PagamentosTransacoes = pagamentosTransacoes;
        }

        /// <summary>
        /// Leaves PagamentosTransacoes null until something assigns it.
        /// </summary>
        public ItemPagamentoTerminalPos()
        {
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Select is lazy: installments are built only when the result is enumerated, and rebuilt
        /// on every enumeration, so each pass produces new installment objects.
        /// </summary>
        public override IEnumerable<ParcelaRecebimento> ObterParcelas(IPreDocumentoFiscal preDocumentoFiscal, EspeciePagamento especiePagamento)
        {
            return PagamentosTransacoes.Select(informacaoTransacao => ObterParcelaRecebimento(preDocumentoFiscal, informacaoTransacao));
        }

        private ParcelaRecebimento ObterParcelaRecebimento(IPreDocumentoFiscal preDocumentoFiscal, PagamentoTransacao informacaoTransacao)
        {
            #region SE A ESPÉCIE FOR DE CARTEIRA DIGITAL

            // The transaction's own flag decides between the wallet path and the card path; both
            // paths end in the same factory chain and differ in species, description, wallet flag
            // and result type.
            if (informacaoTransacao.IsCarteiraDigital)
            {
                #region PESSOA

                // The person is resolved from the transaction with the document's person passed
                // in, the same way in both branches.
                var pessoaRecebimento = informacaoTransacao
                    .ObterPessoa(preDocumentoFiscal.Pessoa);

                #endregion

                #region ESPÉCIE DE PAGAMENTO

                // The species with Codigo 24 is looked up in a freshly constructed repository on
                // every call.
                var especiePagamentoCarteiraDigital = new EspeciePagamentoValueObjectRepository()
                    .Dados
                    .FirstOrDefault(especie => especie.Codigo == 24);

                #endregion

                #region RELAÇÃO ESPÉCIE CONTA

                // The relation is keyed by species code plus the card administrator reference.
                // When it is null, plan and cost centre fall back to the document's own values
                // below and the account stays null.
                var relacaoEspecieConta = preDocumentoFiscal
                    .ObterRelacaoEspecieConta(especiePagamentoCarteiraDigital.Codigo, informacaoTransacao.ObterAdministradoraCartaoReferencia());

                #endregion

                #region OBTER PARCELA COM INFORMAÇÕES DE RECEBIMENTO

                var descricaoParcela = "Recebimento com carteira digital";

                // The authorization code is appended only when it is non-empty and TryParseInteiro
                // yields a value above zero. For example, if "123456" parses to 123456, the
                // description becomes "Recebimento com carteira digital. Código autorização:
                // 123456".
                if (!string.IsNullOrEmpty(informacaoTransacao.CodigoAutorizacaoTransacao) && HelperInteger.TryParseInteiro(informacaoTransacao.CodigoAutorizacaoTransacao) > 0)
                {
                    descricaoParcela += string.Format(". Código autorização: {0}", informacaoTransacao.CodigoAutorizacaoTransacao);
                }

                // Due date and issue date both take the document's emission start date. When the
                // document has no person, the person reference becomes ObjectId.Empty and the name
                // an empty string. The factory result is downcast with as to the wallet
                // installment type.
                return FluentFactory<ParcelaFactory>.Init()
                    .SetarDescricao(descricaoParcela)
                    .SetarDocumento(preDocumentoFiscal.RetornarNumeroDocumento().ToString())
                    .SetarPessoa(pessoaRecebimento)
                    .SetarEspeciePagamento(especiePagamentoCarteiraDigital)
                    .SetarNomeUsuario(preDocumentoFiscal.NomeUsuario)
                    .SetarEmpresa(preDocumentoFiscal.Empresa)
                    .SetarPlanoConta(relacaoEspecieConta?.PlanoConta ?? preDocumentoFiscal.PlanoConta)
                    .SetarCentroCusto(relacaoEspecieConta?.CentroCusto ?? preDocumentoFiscal.CentroCusto)
                    .SetarConta(relacaoEspecieConta?.Conta)
                    .SetarTaxaRede(informacaoTransacao.Taxa)
                    .SetarDescricaoRede(informacaoTransacao.Rede)
                    .SetarIsCarteiraDigital(true)
                    .SetarPessoaDocumentoFiscalReferencia(preDocumentoFiscal.Pessoa?.Id ?? ObjectId.Empty)
                    .SetarPessoaDocumentoFiscalNome(preDocumentoFiscal.Pessoa?.Nome ?? string.Empty)
                    .SetarVencimento(preDocumentoFiscal.RetornarDataInicioEmissao())
                    .SetarDataEmissao(preDocumentoFiscal.RetornarDataInicioEmissao())
                    .SetarValor(informacaoTransacao.Valor)
                    .Criar() as ParcelaRecebimentoCarteiraDigital;

                #endregion
            }

            #endregion

            #region CASO CONTRÁRIO, A ESPÉCIE É CARTÃO CRÉDITO OU DE DÉBITO

            else
            {
                #region PESSOA

                var pessoaRecebimento = informacaoTransacao
                    .ObterPessoa(preDocumentoFiscal.Pessoa);

                #endregion

                #region ESPÉCIE DE PAGAMENTO

                // The Debito flag chooses a debit or credit card type, and the network,
                // authorization code and resolved person are attached. The species' Codigo then
                // keys the account relation below.
                var especiePagamentoCartao = new EspeciePagamentoCartao(
                    true, (informacaoTransacao.Debito ? TipoCartao.Debito : TipoCartao.Credito),
                    informacaoTransacao.Rede, informacaoTransacao.CodigoAutorizacaoTransacao, pessoaRecebimento);

                #endregion

                #region RELAÇÃO ESPÉCIE CONTA

                var relacaoEspecieConta = preDocumentoFiscal
                    .ObterRelacaoEspecieConta(especiePagamentoCartao.Codigo, informacaoTransacao.ObterAdministradoraCartaoReferencia());

                #endregion

                #region OBTER PARCELA COM INFORMAÇÕES DE RECEBIMENTO

                // Card installments start from a generic description and follow the same
                // authorization-code rule as the wallet branch.
                var descricaoParcela = "Gerado pelo sistema";

                if (!string.IsNullOrEmpty(informacaoTransacao.CodigoAutorizacaoTransacao) && HelperInteger.TryParseInteiro(informacaoTransacao.CodigoAutorizacaoTransacao) > 0)
                {
                    descricaoParcela += string.Format(". Código autorização: {0}", informacaoTransacao.CodigoAutorizacaoTransacao);
                }

                // Same chain as the wallet branch except for the card species object, the wallet
                // flag set to false, and the downcast to the card installment type.
                return FluentFactory<ParcelaFactory>.Init()
                    .SetarDescricao(descricaoParcela)
                    .SetarDocumento(preDocumentoFiscal.RetornarNumeroDocumento().ToString())
                    .SetarPessoa(pessoaRecebimento)
                    .SetarEspeciePagamento(especiePagamentoCartao)
                    .SetarNomeUsuario(preDocumentoFiscal.NomeUsuario)
                    .SetarEmpresa(preDocumentoFiscal.Empresa)
                    .SetarPlanoConta(relacaoEspecieConta?.PlanoConta ?? preDocumentoFiscal.PlanoConta)
                    .SetarCentroCusto(relacaoEspecieConta?.CentroCusto ?? preDocumentoFiscal.CentroCusto)
                    .SetarConta(relacaoEspecieConta?.Conta)
                    .SetarTaxaRede(informacaoTransacao.Taxa)
                    .SetarDescricaoRede(informacaoTransacao.Rede)
                    .SetarIsCarteiraDigital(false)
                    .SetarPessoaDocumentoFiscalReferencia(preDocumentoFiscal.Pessoa?.Id ?? ObjectId.Empty)
                    .SetarPessoaDocumentoFiscalNome(preDocumentoFiscal.Pessoa?.Nome ?? string.Empty)
                    .SetarVencimento(preDocumentoFiscal.RetornarDataInicioEmissao())
                    .SetarDataEmissao(preDocumentoFiscal.RetornarDataInicioEmissao())
                    .SetarValor(informacaoTransacao.Valor)
                    .Criar() as ParcelaRecebimentoCartao;
                #endregion
            }

            #endregion
        }

        #endregion
    }
}
