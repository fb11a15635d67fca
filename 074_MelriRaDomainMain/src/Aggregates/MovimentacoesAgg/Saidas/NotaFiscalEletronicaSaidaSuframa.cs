/*
 * Models the outgoing electronic invoice for remittances to the Manaus free-trade zone or
 * free-trade areas, as its fixed note states. It accepts only a legal-entity customer with a
 * non-empty SUFRAMA registration and appends a fixed tax-exemption note to the invoice's
 * calculated observations. The argument-taking constructor first lets NotaFiscalEletronicaSaida
 * build the invoice, then checks the customer, then builds the note from the customer's
 * registration and the desonerated ICMS total. That order matters because the note casts the
 * customer and reads totals that exist only after those steps. The parameterless constructor skips
 * both the checks and the note.
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
  public class NotaFiscalEletronicaSaidaSuframa : NotaFiscalEletronicaSaida
  {
    #region Construtores

    /// <summary>
    /// In this signature, naturezaOperacao and indicadorOperacaoConsumidorFinal come after
    /// dataHoraPerdaSngpc, but they are forwarded right after documentosFiscaisReferenciados. Three
    /// boolean base arguments are fixed to false here, as in the consignment variant.
    /// </summary>
    public NotaFiscalEletronicaSaidaSuframa(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa, IEnumerable<IItemDocumentoFiscal> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas, string nomeUsuario, ModalidadeFrete modalidadeFrete, decimal totalSeguro, string observacao, bool utilizouCashback, decimal valorCashbackUtilizado, string serie, Recebimento recebimento, DateTime dataHoraEntradaSaida, string dadosAdicionais, PessoaHistorico transportadora, Veiculo veiculo, IEnumerable<Volume> volumes, OrientacaoDanfe orientacaoDanfe, IndicadorPresencaComprador indicadorPresencaComprador, string ieSubstitutoTributario, IEnumerable<string> listaCpfCnpjAutorizacaoObterXmlDaNfe, FinalidadeEmissaoNFe finalidadeEmissaoNfe, IEnumerable<IDocumentoFiscalReferenciado> documentosFiscaisReferenciados, PessoaHistorico tecnico, PessoaHistorico convenio, PessoaHistorico vendedor, TabelaPreco tabelaPreco, string observacaoDocumentoImportado, string observacaoInteresseFisco, IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas, ObjectId sequenciaMovimentacaoReferencia, string md5, DateTime dataHoraPerdaSngpc, INaturezaOperacao naturezaOperacao, IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal, DadosEntrega dadosEntrega, DadosRetirada dadosRetirada, IntermediadorTransacao intermediadorTransacao, IEnumerable<Autorizacao> autorizacoes, DadosAgropecuarios dadosAgropecuarios, bool gerarRegistroAjusteEInformacaoValores, TipoNotaCredito tipoNotaCredito, TipoNotaDebito tipoNotaDebito, bool vendaOrgaoGovernamental, OrgaoGovernamental orgaoGovernamental, decimal percentualReducaoAliquota, TipoOperacaoEnteGovernamental tipoOperacaoEnteGovernamental, DateTime dataPrevisaoEntrega, string idPedidoMobile, string chaveAcessoDocumentoAnteriorGovernamental, decimal troco, IEnumerable<ItemPagamento> itensPagamentos, Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.IndicadoresLocalOperacao.IndicadorLocalOperacao indicadorLocalOperacao, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) :
        base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas, nomeUsuario, modalidadeFrete, totalSeguro, observacao, utilizouCashback, valorCashbackUtilizado, serie, recebimento, dataHoraEntradaSaida, dadosAdicionais, transportadora, veiculo, volumes, orientacaoDanfe, indicadorPresencaComprador, ieSubstitutoTributario, listaCpfCnpjAutorizacaoObterXmlDaNfe, finalidadeEmissaoNfe, documentosFiscaisReferenciados, naturezaOperacao, indicadorOperacaoConsumidorFinal, tecnico, convenio, vendedor, tabelaPreco, observacaoDocumentoImportado, observacaoInteresseFisco, movimentacoesReferenciadas, sequenciaMovimentacaoReferencia, md5, dataHoraPerdaSngpc, dadosEntrega, dadosRetirada, false, false, intermediadorTransacao, autorizacoes, dadosAgropecuarios, gerarRegistroAjusteEInformacaoValores, tipoNotaCredito, tipoNotaDebito, vendaOrgaoGovernamental, orgaoGovernamental, percentualReducaoAliquota, tipoOperacaoEnteGovernamental, false, dataPrevisaoEntrega, idPedidoMobile, chaveAcessoDocumentoAnteriorGovernamental, troco, itensPagamentos, indicadorLocalOperacao, ativo, versao, id)
    {
      // Runs only after the base constructor has finished, so a failing check throws once the base
      // part is already built. Both checks use the same message, formatted with "Pessoa" and the
      // runtime class name.
      AssertionConcern.AssertArgumentTrue(pessoa.Is<JuridicaHistorico>(), string.Format(Messages.exception_Invalido, @"Pessoa", GetType().Name));
      // Requires a registration at least one character long; for example, an empty Suframa string
      // has length 0, which is below the minimum of 1, so it fails. The cast relies on the type
      // check above.
      AssertionConcern.AssertArgumentLength(pessoa.To<JuridicaHistorico>().Suframa, 1, int.MaxValue, string.Format(Messages.exception_Invalido, @"Pessoa", GetType().Name));

      // Must come after both checks, since the note casts the customer to JuridicaHistorico and
      // prints its registration.
      AdicionarInformacoesContribuintesNota();
    }

    /// <summary>
    /// Builds one string by appending three pieces directly, with no separator between them, then
    /// hands it to AdicionarObservacaoCalculo from the base class.
    /// </summary>
    private void AdicionarInformacoesContribuintesNota()
    {
      // Reads the Pessoa property, not the constructor parameter checked above.
      var observacao = $"Número de inscrição do SUFRAMA: {Pessoa.To<JuridicaHistorico>().Suframa}.";

      // The c2 format writes a currency amount with two decimals in the current culture; for
      // example, 150.5 becomes "R$ 150,50" under pt-BR. TotalIcmsDesonerado is read at this point,
      // after the base constructor has run.
      observacao += string.Format("Valor de abatimento relativo ao ICMS: {0:c2}.", TotalIcmsDesonerado);

      // Fixed text giving the legal basis for the ICMS, IPI, PIS and COFINS exemptions. It is the
      // same for every invoice of this type and ends with a semicolon.
      observacao += "Remessa para Zona Franca de Manaus ou Area de Livre Comercio. Isencao de ICMS (Convenio ICMS 65/88). Isencao de IPI (Art. 81 do RIPI - Decreto 7.212 de 15 de junho de 2010). Reducao a zero das aliquotas do PIS e COFINS (art. 2 da Lei 10.996, de 15/12/2004);";

      AdicionarObservacaoCalculo(observacao);
    }

    /// <summary>
    /// Creates an instance without running the customer checks or adding the exemption note.
    /// </summary>
    public NotaFiscalEletronicaSaidaSuframa()
    {
    }

    #endregion
  }
}
