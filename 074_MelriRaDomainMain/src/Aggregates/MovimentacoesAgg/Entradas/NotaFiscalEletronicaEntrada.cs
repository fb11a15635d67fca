/*
 * Models an incoming electronic invoice (NF-e) as a subtype of NotaFiscalEletronica that also
 * counts as an incoming movement. The full constructor hands every invoice field to the base
 * constructor. After that, it spreads a single additional-cost total across the items that accept
 * it and are not cancelled. TotalCustoAdicional later reads those per-item values back and adds
 * them up, so the stored total comes from the items rather than from the constructor argument.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas
{
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Enum;
    using Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
    using Infrastructure.Crosscutting.Model.ModalidadesFrete;
    using Infrastructure.Crosscutting.Model.NaturezasOperacao;
    using Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.IndicadoresLocalOperacao;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
    using MongoDB.Bson;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
    using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

    /// <summary>
    /// Tipo is overridden here, so subclasses that do not override it again report
    /// NotaFiscalEletronicaEntrada as their movement type.
    /// </summary>
    public class NotaFiscalEletronicaEntrada : NotaFiscalEletronica, IMovimentacaoEntrada, ITipoMovimento
    {
        /// <summary>
        /// The base arguments are passed by position in an order that differs from this parameter
        /// list, with indicadorPresencaComprador and dadosAgropecuarios moved. When you add or
        /// reorder a parameter, line it up with the base signature by name, not by where it sits in
        /// this list.
        /// </summary>
        public NotaFiscalEletronicaEntrada(
            long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa,
            IEnumerable<IItemDocumentoFiscal> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas,
            string nomeUsuario, ModalidadeFrete modalidadeFrete, decimal totalSeguro, string observacao, bool utilizouCashback, decimal valorCashbackUtilizado,
            string serie, IPagamentoRecebimento pagamento, DateTime dataHoraEntradaSaida, string dadosAdicionais,
            PessoaHistorico transportadora, Veiculo veiculo, IEnumerable<Volume> volumes, OrientacaoDanfe orientacaoDanfe, string ieSubstitutoTributario,
            IEnumerable<string> listaCpfCnpjAutorizacaoObterXmlDaNfe, FinalidadeEmissaoNFe finalidadeEmissaoNfe, IEnumerable<IDocumentoFiscalReferenciado> documentosFiscaisReferenciados, INaturezaOperacao naturezaOperacao,
            string observacaoDocumentoImportado, string observacaoInteresseFisco,
            IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas, ObjectId sequenciaMovimentacaoReferencia, string md5,
            IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal, IntermediadorTransacao intermediadorTransacao, IndicadorPresencaComprador indicadorPresencaComprador,
            IEnumerable<Autorizacao> autorizacoes, bool gerarRegistroAjusteEInformacaoValores,
            decimal totalCustoAdicional, DadosAgropecuarios dadosAgropecuarios, TipoNotaCredito tipoNotaCredito, TipoNotaDebito tipoNotaDebito, DateTime dataPrevisaoEntrega, decimal troco,
            IEnumerable<ItemPagamento> itensPagamentos,
            IndicadorLocalOperacao indicadorLocalOperacao,
            bool ativo = true, TimeSpan versao = new TimeSpan(),
            ObjectId id = new ObjectId()
        )
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado,
                 totalOutrasDespesas, nomeUsuario, modalidadeFrete, totalSeguro, observacao, utilizouCashback, valorCashbackUtilizado, serie, pagamento, dataHoraEntradaSaida,
                 dadosAdicionais, transportadora, veiculo, volumes, orientacaoDanfe, indicadorPresencaComprador, ieSubstitutoTributario, listaCpfCnpjAutorizacaoObterXmlDaNfe,
                 finalidadeEmissaoNfe, documentosFiscaisReferenciados, naturezaOperacao, indicadorOperacaoConsumidorFinal, observacaoDocumentoImportado,
                 observacaoInteresseFisco, movimentacoesReferenciadas,
                 sequenciaMovimentacaoReferencia, md5, intermediadorTransacao, autorizacoes,
                 gerarRegistroAjusteEInformacaoValores, tipoNotaCredito, tipoNotaDebito, dataPrevisaoEntrega, troco, itensPagamentos, indicadorLocalOperacao, dadosAgropecuarios,
                 ativo, versao, id)
        {
            // This runs after the base constructor, so Itens is already filled from the itens
            // argument. Only non-cancelled items that implement
            // IItemDocumentoFiscalEntradaProdutoCustoAdicional receive a share, through
            // SetarCustoAdicional. If no items qualify, there is nowhere to put
            // totalCustoAdicional, and TotalCustoAdicional then sums to zero. Example: items with
            // 10.50 and 4.25 plus a cancelled item with 3.00 give a TotalCustoAdicional of 14.75.
            ItemHelper.Ratear(Itens.OfType<IItemDocumentoFiscalEntradaProdutoCustoAdicional>().Where(x => !x.Cancelado),
                item => item.CustoAdicional, (item, valor) => item.SetarCustoAdicional(valor), totalCustoAdicional);
        }

        /// <summary>
        /// Soma do custo adicional dos itens, descontando os itens cancelados
        /// </summary>
        public virtual decimal TotalCustoAdicional => Itens
                                                        .Where(item => !item.Cancelado)
                                                        .OfType<IItemDocumentoFiscalEntradaProdutoCustoAdicional>()
                                                        .Sum(item => item.CustoAdicional)
                                                        .ArredondarParaDuasCasasDecimais();

        /// <summary>
        /// Reports this invoice's movement kind as NotaFiscalEletronicaEntrada.
        /// </summary>
        public override TipoMovimentacao Tipo => TipoMovimentacao.NotaFiscalEletronicaEntrada;

        /// <summary>
        /// This constructor does not call Ratear, so each item keeps whatever CustoAdicional it
        /// already has.
        /// </summary>
        public NotaFiscalEletronicaEntrada()
        {
        }
    }
}
