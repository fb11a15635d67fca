/*
 * Defines a consignment variant of the outgoing electronic invoice that adds no state or behaviour
 * of its own and only forwards its constructor arguments to NotaFiscalEletronicaSaida. The
 * argument-taking constructor passes nearly every parameter straight through, but fixes three
 * boolean base arguments to false, so callers of this type cannot choose them. A parameterless
 * constructor sits beside it and skips that forwarding entirely.
 */
using System;
using System.Collections.Generic;

using MongoDB.Bson;

using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresLocalDestinoOperacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
  /// <summary>
  /// Everything this invoice holds, computes and validates comes from the base class; this type
  /// only narrows how it is constructed.
  /// </summary>
  public class NotaFiscalEletronicaSaidaConsignacao : NotaFiscalEletronicaSaida
  {
    #region Construtores

    /// <summary>
    /// Parameter order differs from the base call: indicadorOperacaoConsumidorFinal sits right
    /// after documentosFiscaisReferenciados, while naturezaOperacao sits after dataHoraPerdaSngpc,
    /// and both are moved in front of tecnico when forwarded. This order also differs from the
    /// Suframa subclass, so positional callers must follow this exact signature, and named
    /// arguments avoid swapping them. The two false values after dadosRetirada and the false after
    /// tipoOperacaoEnteGovernamental are fixed here. When omitted, ativo defaults to true.
    /// </summary>
    public NotaFiscalEletronicaSaidaConsignacao(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa, IEnumerable<IItemDocumentoFiscal> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas, string nomeUsuario, ModalidadeFrete modalidadeFrete, decimal totalSeguro, string observacao, bool utilizouCashback, decimal valorCashbackUtilizado, string serie, Recebimento recebimento, DateTime dataHoraEntradaSaida, string dadosAdicionais, PessoaHistorico transportadora, Veiculo veiculo, IEnumerable<Volume> volumes, OrientacaoDanfe orientacaoDanfe, IndicadorPresencaComprador indicadorPresencaComprador, string ieSubstitutoTributario, IEnumerable<string> listaCpfCnpjAutorizacaoObterXmlDaNfe, FinalidadeEmissaoNFe finalidadeEmissaoNfe, IEnumerable<IDocumentoFiscalReferenciado> documentosFiscaisReferenciados, IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal, PessoaHistorico tecnico, PessoaHistorico convenio, PessoaHistorico vendedor, TabelaPreco tabelaPreco, string observacaoDocumentoImportado, string observacaoInteresseFisco, IEnumerable<MovimentacoesReferenciadas.MovimentacaoReferenciada> movimentacoesReferenciadas, ObjectId sequenciaMovimentacaoReferencia, string md5, DateTime dataHoraPerdaSngpc, INaturezaOperacao naturezaOperacao, DadosEntrega dadosEntrega, DadosRetirada dadosRetirada, IntermediadorTransacao intermediadorTransacao, IEnumerable<Autorizacao> autorizacoes, DadosAgropecuarios dadosAgropecuarios, bool gerarRegistroAjusteEInformacaoValores, TipoNotaCredito tipoNotaCredito, TipoNotaDebito tipoNotaDebito, bool vendaOrgaoGovernamental, OrgaoGovernamental orgaoGovernamental, decimal percentualReducaoAliquota, TipoOperacaoEnteGovernamental tipoOperacaoEnteGovernamental, DateTime dataPrevisaoEntrega, string idPedidoMobile, string chaveAcessoDocumentoAnteriorGovernamental, decimal troco, IEnumerable<ItemPagamento> itensPagamentos, Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.IndicadoresLocalOperacao.IndicadorLocalOperacao indicadorLocalOperacao, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) :
        base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas, nomeUsuario, modalidadeFrete, totalSeguro, observacao, utilizouCashback, valorCashbackUtilizado, serie, recebimento, dataHoraEntradaSaida, dadosAdicionais, transportadora, veiculo, volumes, orientacaoDanfe, indicadorPresencaComprador, ieSubstitutoTributario, listaCpfCnpjAutorizacaoObterXmlDaNfe, finalidadeEmissaoNfe, documentosFiscaisReferenciados, naturezaOperacao, indicadorOperacaoConsumidorFinal, tecnico, convenio, vendedor, tabelaPreco, observacaoDocumentoImportado, observacaoInteresseFisco, movimentacoesReferenciadas, sequenciaMovimentacaoReferencia, md5, dataHoraPerdaSngpc, dadosEntrega, dadosRetirada, false, false, intermediadorTransacao, autorizacoes, dadosAgropecuarios, gerarRegistroAjusteEInformacaoValores, tipoNotaCredito, tipoNotaDebito, vendaOrgaoGovernamental, orgaoGovernamental, percentualReducaoAliquota, tipoOperacaoEnteGovernamental, false, dataPrevisaoEntrega, idPedidoMobile, chaveAcessoDocumentoAnteriorGovernamental, troco, itensPagamentos, indicadorLocalOperacao, ativo, versao, id)
    {
    }

    /// <summary>
    /// Creates an instance without any arguments, so none of the forwarding above runs. Its state
    /// is whatever the base parameterless constructor leaves or what is assigned afterwards.
    /// </summary>
    public NotaFiscalEletronicaSaidaConsignacao()
    {
    }

    #endregion
  }
}
