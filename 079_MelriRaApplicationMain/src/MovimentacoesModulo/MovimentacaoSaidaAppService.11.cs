/*
 * Builds the e-mail content for a sale movement. ObterConfiguracaoEmailAsync loads the movement
 * and uses ObterConfiguracaoEmail to pick a template from its type and whether it is cancelled. It
 * then fills the template's placeholder tags and lets PreencherModeloEmail wrap the result, adding
 * a carrier template or a boleto template when they apply. Last, it attaches the XML and, for
 * service invoices, the printed bytes. All tag filling works by plain string replacement on the
 * DTO bodies, so the DTOs handed in are changed in place.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Mappers.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Mappers.MovimentacoesModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Report.Parcelas;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
  public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
  {
    #region Métodos Públicos

    /// <summary>
    /// Returns one result object whose content depends on the movement type. The four electronic
    /// fiscal types get XML and a file name. A service invoice gets XML read from disk plus printed
    /// bytes. Any other supported type gets only the movement DTO.
    /// </summary>
    public async Task<ConfiguracaoEmailMovimentacaoDto> ObterConfiguracaoEmailAsync(string idMovimentacao, IUsuarioIdentity usuarioIdentity)
    {
      // The id string is parsed into a reference before the lookup by Id.
      var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, HelperObjectId.TryParseReferencia(idMovimentacao));

      // The selector is built before the repository call, so an unsupported movement type throws
      // from ObterConfiguracaoEmail and the configuration is never read.
      var configuracaoEmail = await _configuracaoRepositoryRead.ObterConfiguracaoEmail(usuarioIdentity.IdEmpresa, ObterConfiguracaoEmail(movimentacao));
      // An invalid e-mail configuration stops the flow with a message that points the user to the
      // settings screen.
      if (!configuracaoEmail.Valido)
        throw new Exception("Verifique as configurações de e-mail!\nAcesse Auxiliares/Configurações/Auxiliar");

      var configuracaoEmailDto = configuracaoEmail.ProjectedAsDto();
      var movimentacaoDto = movimentacao.ProjectedAsDto();
      // This edits the body on configuracaoEmailDto, and PreencherModeloEmail stores that same
      // object in the result, so the filled body is what the caller receives.
      PreencherCorpoEmail(configuracaoEmailDto, movimentacaoDto);
      var configuracaoEmailMovimentacaoDto = await PreencherModeloEmail(configuracaoEmailDto, movimentacaoDto, usuarioIdentity);

      // The cast throws InvalidCastException if Empresa is not a PessoaHistorico; the CpfCnpj it
      // supplies is passed to the file generator.
      var geradorArquivos = new GeradorArquivos(((PessoaHistorico)movimentacao.Empresa).CpfCnpj);
      switch (movimentacao.Tipo)
      {
        case TipoMovimentacao.NotaFiscalEletronica:
        case TipoMovimentacao.NotaFiscalEletronicaTransporte:
        case TipoMovimentacao.ConhecimentoEletronico:
        case TipoMovimentacao.CupomFiscalEletronico:

          var chaveAcesso = movimentacao.ObterChaveAcesso();

          // Cancelled movements look in the cancellation location and all others in the authorized
          // one; null becomes an empty string so the emptiness check below works.
          var dirXml = movimentacao switch
          {
            { Situacao: SituacoesMovimentacao.Cancelado } => geradorArquivos.ObterXmlPastaCancelamento(chaveAcesso) ?? string.Empty,
            _ => geradorArquivos.ObterXmlPastaAutorizado(chaveAcesso) ?? string.Empty
          };

          // Only a cupom falls back to the XML text stored on the entity, cancellation text or
          // normal text by situation; the other three types keep the empty string.
          if (string.IsNullOrEmpty(dirXml) && movimentacao.Tipo == TipoMovimentacao.CupomFiscalEletronico)
          {
            dirXml = movimentacao.Situacao is SituacoesMovimentacao.Cancelado ? movimentacao.To<CupomFiscalEletronico>().XmlTextoCancelamento : movimentacao.To<CupomFiscalEletronico>().XmlTexto;
          }

          var nomeArquivo = movimentacao.Situacao is SituacoesMovimentacao.Cancelado ? geradorArquivos.ObterNomeXmlCancelamento(chaveAcesso) : geradorArquivos.ObterNomeArquivo(chaveAcesso);

          configuracaoEmailMovimentacaoDto.Xml = dirXml;
          configuracaoEmailMovimentacaoDto.NomeArquivoXml = nomeArquivo;
          configuracaoEmailMovimentacaoDto.MovimentacaoDto = movimentacaoDto;

          return configuracaoEmailMovimentacaoDto;

        // Unlike the other fiscal branch, this one never assigns MovimentacaoDto; it is present
        // only if PreencherModeloEmail set it for a boleto.
        case TipoMovimentacao.NotaFiscalServicoEletronica:

          // The NFS-e standard falls back to Abrasf when the server configuration or its NFS-e
          // parameters are null.
          var padraoNfse = _configuracaoServidorRepositoryRead.Get(usuarioIdentity)?.NFe.ParametrosNfse?.PadraoNfse ?? PadraoNfse.Abrasf;
          // The two Ginfes-related standards name the file by access key, and every other standard
          // uses the document number, e.g. number 123 gives base name "123".
          var nomeArquivo2 = padraoNfse switch
          {
            PadraoNfse.BhissDigitalGinfes => movimentacaoDto.ChaveAcesso,
            PadraoNfse.GinfesModeloNacional => movimentacaoDto.ChaveAcesso,
            _ => movimentacaoDto.Numero.ToString(),
          };

          // The folder is picked by situation and by the emission month, formatted as a four-digit
          // year followed by a two-digit month.
          var diretorio = movimentacao switch
          {
            { Situacao: SituacoesMovimentacao.Cancelado } => geradorArquivos.ObterPastaCanceladasAnoMes(TipoDocumento.NFSe, movimentacaoDto.DataHoraEmissao.ToString("yyyyMM")),
            _ => geradorArquivos.ObterPastaAutorizadosAnoMes(TipoDocumento.NFSe, movimentacaoDto.DataHoraEmissao.ToString("yyyyMM"))
          };

          // Cancelled documents get the "-canc.xml" suffix except under GerarNumero, which keeps
          // ".xml"; e.g. cancelled number 123 under Abrasf gives "123-canc.xml".
          var fileName = movimentacao.Situacao is SituacoesMovimentacao.Cancelado
              ? padraoNfse == PadraoNfse.GerarNumero
                ? nomeArquivo2 + ".xml"
                : nomeArquivo2 + "-canc.xml"
              : nomeArquivo2 + ".xml";

          var filePath = Path.Combine(diretorio, fileName);
          // A missing file is not an error; Xml and NomeArquivoXml just stay as
          // PreencherModeloEmail left them.
          if (File.Exists(filePath))
          {
            configuracaoEmailMovimentacaoDto.Xml = File.ReadAllText(filePath);
            configuracaoEmailMovimentacaoDto.NomeArquivoXml = fileName;
          }

          // Here the server configuration is read again without the null-conditional, and the
          // national environment routes printing to the national service.
          if (_configuracaoServidorRepositoryRead.Get(usuarioIdentity).NFe.TipoAmbienteNfse.Tipo == TipoAmbienteNfse.Nacional)
          {
            configuracaoEmailMovimentacaoDto.Bytes = _notaFiscalServicoEletronicaNacionalAppService.ObterImpresso(movimentacaoDto, usuarioIdentity.IdEmpresa);
            return configuracaoEmailMovimentacaoDto;
          }

          configuracaoEmailMovimentacaoDto.Bytes = _notaFiscalServicoEletronicaAppService.ObterImpresso(movimentacaoDto, usuarioIdentity.IdEmpresa);
          return configuracaoEmailMovimentacaoDto;

        // Pre-sale, service order, purchase order and quote movements carry no attachment, only
        // the DTO.
        default:
          configuracaoEmailMovimentacaoDto.MovimentacaoDto = movimentacaoDto;
          return configuracaoEmailMovimentacaoDto;
      }
    }

    #endregion

    #region ObterConfiguracaoEmail

    /// <summary>
    /// Returns a selector applied later by the repository. Each fiscal type switches to its
    /// cancellation template when the situation is Cancelado. CancelamentoMdfe shares the NF-e
    /// templates, and PedidoCompra reads from the Entrada section instead of Saida.
    /// </summary>
    private Func<Configuracao, Selecao> ObterConfiguracaoEmail(Movimentacao movimentacao)
    {
      switch (movimentacao.Tipo)
      {
        case TipoMovimentacao.NotaFiscalEletronica:
        case TipoMovimentacao.NotaFiscalEletronicaTransporte:
        case TipoMovimentacao.ConhecimentoEletronico:
        case TipoMovimentacao.CancelamentoMdfe:
          return movimentacao switch
          {
            { Situacao: SituacoesMovimentacao.Cancelado } => configuracao =>
                                                               configuracao.Saida.ModeloEmailNotaFiscalEletronicaCancelada,
            _ => configuracao => configuracao.Saida.ModeloEmailNotaFiscalEletronica
          };

        case TipoMovimentacao.CupomFiscalEletronico:
          return movimentacao switch
          {
            { Situacao: SituacoesMovimentacao.Cancelado } => configuracao => configuracao.Saida.ModeloEmailCupomFiscalEletronicoCancelado,
            _ => configuracao => configuracao.Saida.ModeloEmailCupomFiscalEletronico
          };

        case TipoMovimentacao.NotaFiscalServicoEletronica:
          return movimentacao switch
          {
            { Situacao: SituacoesMovimentacao.Cancelado } => configuracao =>
                                                               configuracao.Saida.ModeloEmailNotaFiscalServicoEletronicaCancelada,
            _ => configuracao => configuracao.Saida.ModeloEmailNotaFiscalServicoEletronica
          };

        case TipoMovimentacao.PreVenda:
        case TipoMovimentacao.PreVendaOptante:
          return configuracao => configuracao.Saida.ModeloEmailDav;

        case TipoMovimentacao.Os:
          return configuracao => configuracao.Saida.ModeloEmailDavOs;

        case TipoMovimentacao.PedidoCompra:
          return configuracao => configuracao.Entrada.ModeloEmailPedidoCompra;

        case TipoMovimentacao.Orcamento:
          return configuracao => configuracao.Saida.ModeloEmailOrcamento;

        // Any type not listed throws, with the type in the message.
        default:
          throw new Exception($"ObterConfiguracaoEmail não possui tipo da movimentação '{movimentacao.Tipo}' implementada!");
      }
    }

    /// <summary>
    /// Replaces every occurrence of each fiscal tag. The date is the entry/exit date unless that
    /// equals DateTime.MinValue, treated as unset, and then the emission date is used. Product
    /// names are joined with HTML line breaks, and for the item list each item's own newlines also
    /// become "&lt;br /&gt;".
    /// </summary>
    private void PreencherCorpoEmail(ConfiguracaoEmailDto configuracaoEmail, MovimentacaoDto dto)
    {
      configuracaoEmail.ModeloEmail.Corpo = configuracaoEmail.ModeloEmail.Corpo
          .Replace(TagEmailModeloDocumentoFiscalEletronico.NomeCliente.RetornarDescricao(), dto.Pessoa.Nome)
          .Replace(TagEmailModeloDocumentoFiscalEletronico.Numero.RetornarDescricao(), dto.Numero.ToStringLeftZero(9))
          .Replace(TagEmailModeloDocumentoFiscalEletronico.Data.RetornarDescricao(),
                   dto.DataHoraEntradaSaida == DateTime.MinValue
                      ? dto.DataHoraEmissao.FormatarData(FormatoData.DiaMes2Digitos)
                      : dto.DataHoraEntradaSaida.FormatarData(FormatoData.DiaMes2Digitos))
          .Replace(TagEmailModeloDocumentoFiscalEletronico.Serie.RetornarDescricao(), dto.Serie)
          .Replace(TagEmailModeloDocumentoFiscalEletronico.Total.RetornarDescricao(), dto.Total.FormatarCampoValor(2, 0, false))
          .Replace(TagEmailModeloDocumentoFiscalEletronico.Produtos.RetornarDescricao(), string.Join("<br />", dto.Objetos.Select(x => x.Objeto.Descricao)))
          .Replace(TagEmailModeloDocumentoFiscalEletronico.ListaItens.RetornarDescricao(), string.Join("<br />", dto.Objetos.Select(x => x.DadosCompletosToText.Replace("\n", "<br />"))));
    }

    /// <summary>
    /// Builds the result around the main configuration. The carrier template is added only for a
    /// PessoaDto carrier. The boleto template and the movement DTO are added only when the movement
    /// has a boleto and the EnviarBoletoNFeNFCe setting is true.
    /// </summary>
    private async Task<ConfiguracaoEmailMovimentacaoDto> PreencherModeloEmail(ConfiguracaoEmailDto configuracaoEmailDto, MovimentacaoDto movimentacaoDto, IUsuarioIdentity usuarioIdentity)
    {
      var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

      var movimentacaoEmailDto = new ConfiguracaoEmailMovimentacaoDto { ConfiguracaoEmailDto = configuracaoEmailDto };

      if (HelperObject.IsExactlyObject<PessoaDto>(movimentacaoDto.Transportadora))
      {
        // Any failure while loading or filling the carrier template is swallowed, so the e-mail
        // still goes out, possibly without ModeloEmailTransportadora.
        try
        {
          var configuracaoEmailTransportadora =
            await _configuracaoRepositoryRead.ObterConfiguracaoEmail(movimentacaoDto.Empresa.Id, x => x.Saida.ModeloEmailNotaFiscalEletronicaTransportadora);

          var emailTransportadoraModelo = configuracaoEmailTransportadora.ObterEmailModelo();
          movimentacaoEmailDto.ModeloEmailTransportadora = emailTransportadoraModelo.ProjectedAsDto();
          PreencherCorpoEmailTransportadora(movimentacaoEmailDto.ModeloEmailTransportadora, movimentacaoDto);
        }
        catch (Exception) { }
      }

      // This early return leaves MovimentacaoDto unset; the caller's switch sets it for the types
      // that need it.
      if (!movimentacaoDto.TemBoleto || !configuracao.Saida.EnviarBoletoNFeNFCe.Valor)
        return movimentacaoEmailDto;

      movimentacaoEmailDto.MovimentacaoDto = movimentacaoDto;

      // The boleto template comes from the Financeiro section, and unlike the carrier block, a
      // failure here propagates.
      var configuracaoEmailBoleto = await _configuracaoRepositoryRead.ObterConfiguracaoEmail(movimentacaoDto.Empresa.Id, x => x.Financeiro.ModeloEmailBoleto);

      var emailBoletoModelo = configuracaoEmailBoleto.ObterEmailModelo();
      movimentacaoEmailDto.ModeloEmailBoleto = emailBoletoModelo.ProjectedAsDto();
      // Overload resolution on EmailModeloDto picks the installments filler, not the fiscal one
      // used earlier.
      PreencherCorpoEmail(movimentacaoEmailDto.ModeloEmailBoleto, movimentacaoDto);
      return movimentacaoEmailDto;
    }

    /// <summary>
    /// Renders the installments report as HTML into memory and substitutes it for the Parcelas tag,
    /// filling the customer name as well.
    /// </summary>
    private void PreencherCorpoEmail(EmailModeloDto emailModelo, MovimentacaoDto movimentacao)
    {
      var sw = new MemoryStream();
      try
      {
        var parcelas = ObterDadosParcelaReport(movimentacao);
        Parcela.Criar().ComDadosParcelas(parcelas).Build().ExportToHtml(sw);
        // After export the stream position is at the end, so without this rewind ReadToEnd would
        // return an empty string.
        sw.Seek(0, SeekOrigin.Begin);

        var strHtmlGrid = new StreamReader(sw).ReadToEnd();
        // The automatic table-layout style is injected into every table tag the export produced.
        strHtmlGrid = strHtmlGrid.Replace("<table", "<table style='table-layout: auto;'");

        emailModelo.Corpo = emailModelo.Corpo
            .Replace(TagEmailModeloFinanceiro.NomeCliente.RetornarDescricao(), movimentacao.Pessoa.Nome)
            .Replace(TagEmailModeloFinanceiro.Parcelas.RetornarDescricao(), strHtmlGrid);
      }
      finally
      {

        // The finally closes the stream even when building or exporting the report throws.
        sw.Close();
      }
    }

    /// <summary>
    /// Same tag filling as the fiscal body, but NomeCliente is filled with the carrier's name
    /// instead of the customer's.
    /// </summary>
    private void PreencherCorpoEmailTransportadora(EmailModeloDto emailModelo, MovimentacaoDto movimentacao)
    {
      emailModelo.Corpo = emailModelo.Corpo
          .Replace(TagEmailModeloDocumentoFiscalEletronico.Numero.RetornarDescricao(), movimentacao.Numero.ToStringLeftZero(9))
          .Replace(TagEmailModeloDocumentoFiscalEletronico.Data.RetornarDescricao(),
                   movimentacao.DataHoraEntradaSaida == DateTime.MinValue ? movimentacao.DataHoraEmissao.FormatarData(FormatoData.DiaMes2Digitos) : movimentacao.DataHoraEntradaSaida.FormatarData(FormatoData.DiaMes2Digitos))
          .Replace(TagEmailModeloDocumentoFiscalEletronico.Serie.RetornarDescricao(), movimentacao.Serie)
          .Replace(TagEmailModeloDocumentoFiscalEletronico.Total.RetornarDescricao(), movimentacao.Total.FormatarCampoValor(2, 0, false))
          .Replace(TagEmailModeloDocumentoFiscalEletronico.Produtos.RetornarDescricao(), string.Join("<br />", movimentacao.Objetos.Select(x => x.Objeto.Descricao)))
          .Replace(TagEmailModeloDocumentoFiscalEletronico.ListaItens.RetornarDescricao(),
                   string.Join("<br />", movimentacao.Objetos.Select(x => x.DadosCompletosToText.Replace("\n", "<br />"))))
          .Replace(TagEmailModeloDocumentoFiscalEletronico.NomeCliente.RetornarDescricao(), movimentacao.Transportadora.Nome);
    }

    #endregion
  }
}
