/*
 * Models an incoming NF-e for consignment as a subclass that adds no state or behaviour to
 * NotaFiscalEletronicaEntrada. Its full constructor passes all arguments straight to the parent,
 * so the parent's base setup and its additional-cost apportionment over non-cancelled items run
 * unchanged. Tipo is not overridden, so these documents still report NotaFiscalEletronicaEntrada
 * as their movement type.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas
{
    using System;
    using System.Collections.Generic;
    using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
    using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.IndicadoresLocalOperacao;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
    using MongoDB.Bson;
    using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
    using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

    /// <summary>
    /// Totals, apportionment and the movement type all come from NotaFiscalEletronicaEntrada.
    /// Whatever sets a consignment entry apart from an ordinary one has to come from this concrete
    /// type itself, since no member here changes behaviour.
    /// </summary>
    public class NotaFiscalEletronicaEntradaConsignacao : NotaFiscalEletronicaEntrada
    {
        /// <summary>
        /// The parameters are in a different order from the parent constructor: naturezaOperacao
        /// comes after indicadorOperacaoConsumidorFinal, and dadosAgropecuarios comes after
        /// dataPrevisaoEntrega. The base call puts them back in the parent's order. Callers must
        /// follow this list, because several neighbouring parameters share a type and a swap would
        /// still compile.
        /// </summary>
        public NotaFiscalEletronicaEntradaConsignacao(
            long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa,
            IEnumerable<IItemDocumentoFiscal> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas,
            string nomeUsuario, ModalidadeFrete modalidadeFrete, decimal totalSeguro, string observacao, bool utilizouCashback, decimal valorCashbackUtilizado,
            string serie, IPagamentoRecebimento pagamento, DateTime dataHoraEntradaSaida, string dadosAdicionais,
            PessoaHistorico transportadora, Veiculo veiculo, IEnumerable<Volume> volumes, OrientacaoDanfe orientacaoDanfe, string ieSubstitutoTributario,
            IEnumerable<string> listaCpfCnpjAutorizacaoObterXmlDaNfe, FinalidadeEmissaoNFe finalidadeEmissaoNfe, IEnumerable<IDocumentoFiscalReferenciado> documentosFiscaisReferenciados,
            string observacaoDocumentoImportado, string observacaoInteresseFisco,
            IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas, ObjectId sequenciaMovimentacaoReferencia, string md5, IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal,
            INaturezaOperacao naturezaOperacao, IntermediadorTransacao intermediadorTransacao, IndicadorPresencaComprador indicadorPresencaComprador, IEnumerable<Autorizacao> autorizacoes,
            bool gerarRegistroAjusteEInformacaoValores, decimal totalCustoAdicional, TipoNotaCredito tipoNotaCredito, TipoNotaDebito tipoNotaDebito, DateTime dataPrevisaoEntrega, DadosAgropecuarios dadosAgropecuarios, decimal troco,
            IEnumerable<ItemPagamento> itensPagamentos,
            IndicadorLocalOperacao indicadorLocalOperacao,
            bool ativo = true, TimeSpan versao = new TimeSpan(),
            ObjectId id = new ObjectId()
        )
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado,
                 totalOutrasDespesas, nomeUsuario, modalidadeFrete, totalSeguro, observacao, utilizouCashback, valorCashbackUtilizado, serie, pagamento, dataHoraEntradaSaida,
                 dadosAdicionais, transportadora, veiculo, volumes, orientacaoDanfe, ieSubstitutoTributario, listaCpfCnpjAutorizacaoObterXmlDaNfe,
                 finalidadeEmissaoNfe, documentosFiscaisReferenciados, naturezaOperacao, observacaoDocumentoImportado,
                 observacaoInteresseFisco, movimentacoesReferenciadas,
                 sequenciaMovimentacaoReferencia, md5, indicadorOperacaoConsumidorFinal, intermediadorTransacao, indicadorPresencaComprador, autorizacoes,
                 gerarRegistroAjusteEInformacaoValores, totalCustoAdicional, dadosAgropecuarios, tipoNotaCredito, tipoNotaDebito, dataPrevisaoEntrega, troco, itensPagamentos, indicadorLocalOperacao,
                 ativo, versao, id)
        {
        }

        /// <summary>
        /// This chains to the parent's parameterless constructor, so no additional cost is
        /// apportioned and the items keep their current CustoAdicional values.
        /// </summary>
        public NotaFiscalEletronicaEntradaConsignacao()
        {
        }
    }
}
