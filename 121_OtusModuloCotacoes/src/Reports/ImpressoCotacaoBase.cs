/*
 * Abstract base for quote printouts. The constructor stores the quote and picks which item
 * evaluations to use. Processar then lays out the whole page: 50-unit margins, a header band with
 * title, company and quote summary, a detail band holding one table that the subclass fills
 * through MontarConteudo, and a bottom-margin footer. It renders the report and returns it. The
 * static helpers build labels, rows and cells, and the instance helpers find participants,
 * proposals and evaluations by their reference strings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Cotacoes.Reports
{
  /// <summary>
  /// Base dos impressos da cotação.
  /// </summary>
  public abstract class ImpressoCotacaoBase : Relatorio
  {
    // cores usadas para destacar a proposta vencedora no mapa comparativo
    protected static readonly Color CorVencedor = Color.FromArgb(215, 240, 215);
    /// <summary>
    /// Light gray fill for header cells and summary label cells.
    /// </summary>
    protected static readonly Color CorCabecalho = Color.FromArgb(230, 230, 230);

    protected CotacaoDto CotacaoDto { get; private set; }
    /// <summary>
    /// Holds either the freshly passed evaluations or the quote's stored ones, so the lookups below
    /// search a single list.
    /// </summary>
    protected List<ApuracaoItemDto> Apuracoes { get; private set; }

    /// <summary>Título de cada impresso.</summary>
    protected abstract string Titulo { get; }

    /// <summary>Monta o conteúdo específico de cada impresso dentro da tabela recebida.</summary>
    protected abstract void MontarConteudo(XRTable tabela, float larguraUtil);

    protected ImpressoCotacaoBase(CotacaoDto cotacaoDto, IEnumerable<ApuracaoItemDto> apuracoesAtuais)
    {
      CotacaoDto = cotacaoDto;

      // usa a apuração recém recalculada se veio; senão usa a que veio gravada
      var apuracoes = apuracoesAtuais.ToListEmptyWhenNull();
      // A non-empty fresh list wins. An empty fresh list falls back to the stored evaluations, so
      // an empty recalculation never hides the saved results.
      Apuracoes = apuracoes.Any() ? apuracoes : cotacaoDto.Apuracoes.ToListEmptyWhenNull();
    }

    /// <summary>
    /// Impresso de cotação não figura na lista de relatórios do módulo de relatórios.
    /// </summary>
    public override bool ExibirNoModuloRelatorios
    {
      get { return false; }
    }

    public override XtraReport Processar()
    {
      Margins = new Margins(50, 50, 50, 50);
      // Width available for content, e.g. a page width of 1100 gives 1000. PageWidth already
      // reflects Landscape when a subclass set it in its constructor.
      float larguraUtil = PageWidth - Margins.Left - Margins.Right;

      // Starts at zero height; MontarCabecalho sets the final height from the labels it stacks.
      ReportHeaderBand band = new ReportHeaderBand { HeightF = 0 };
      Bands.Add(band);
      MontarCabecalho(band, larguraUtil);

      DetailBand bandaDetalhe = new DetailBand { HeightF = 0 };
      Bands.Add(bandaDetalhe);

      XRTable tabela = new XRTable
      {
        WidthF = larguraUtil,
        LocationF = new PointFloat(0, 0),
        Font = new Font("Segoe UI", 8.25f),
        Borders = BorderSide.All,
        BorderColor = Color.Gainsboro,
        BorderWidth = 1
      };

      // Suspends the table's layout while the subclass adds every row and cell, and EndInit
      // applies it once.
      tabela.BeginInit();
      MontarConteudo(tabela, larguraUtil);
      tabela.EndInit();

      bandaDetalhe.Controls.Add(tabela);

      BottomMarginBand rodape = new BottomMarginBand { HeightF = 40 };
      Bands.Add(rodape);
      MontarRodape(rodape, larguraUtil);

      ShowPrintMarginsWarning = false;

      // Builds the pages now, so the returned report is already rendered.
      CreateDocument();

      return this;
    }

    private void MontarCabecalho(ReportHeaderBand banda, float larguraUtil)
    {
      var empresa = DadosSistema.EmpresaLogada;
      float y = 0;

      XRLabel lblTitulo = CriarLabel(Titulo, 0, y, larguraUtil, 28, 14, true);
      lblTitulo.TextAlignment = TextAlignment.MiddleCenter;
      banda.Controls.Add(lblTitulo);
      // y is a running offset: 30 for the title, 20 for the company row, then 26 for the quote
      // line, ending at 76.
      y += 30;

      // The company label stops 200 short of the right edge, leaving room for the issue-time label
      // on the same row.
      banda.Controls.Add(CriarLabel(string.Format("{0} - {1}", empresa.Nome, empresa.CpfCnpjFormatado), 0, y, larguraUtil - 200, 18, 9, true));

      XRLabel lblEmissao = CriarLabel(string.Format("Emitido em {0:dd/MM/yyyy HH:mm}", DateTime.Now), larguraUtil - 200, y, 200, 18, 8.25f, false);
      lblEmissao.TextAlignment = TextAlignment.MiddleRight;
      banda.Controls.Add(lblEmissao);
      y += 20;

      banda.Controls.Add(CriarLabel(
        string.Format("Cotação {0} - {1}    |    Emissão: {2:dd/MM/yyyy}    |    Prazo de resposta: {3:dd/MM/yyyy}    |    Situação: {4}",
          CotacaoDto.Numero, CotacaoDto.Descricao, CotacaoDto.DataHoraEmissao, CotacaoDto.DataLimiteResposta, CotacaoDto.Situacao.Descricao),
        0, y, larguraUtil, 18, 9, false));
      y += 26;

      // Band height equals the stacked content, 76 in total.
      banda.HeightF = y;
    }

    private void MontarRodape(BottomMarginBand banda, float larguraUtil)
    {
      // Fixed footer text, placed 4 units down inside the 40-high bottom margin band.
      XRLabel lblRodape = CriarLabel("Emitido por Empresa Modelo S/A®  www.empresamodelo.example", 0, 4, larguraUtil, 16, 6.75f, false);
      lblRodape.TextAlignment = TextAlignment.MiddleCenter;
      banda.Controls.Add(lblRodape);
    }

    #region Helpers de montagem

    /// <summary>
    /// WordWrap is off, so every label stays on one line at the given size.
    /// </summary>
    protected static XRLabel CriarLabel(string texto, float x, float y, float largura, float altura, float tamanhoFonte, bool negrito)
    {
      return new XRLabel
      {
        Text = texto,
        LocationF = new PointFloat(x, y),
        SizeF = new SizeF(largura, altura),
        Font = new Font("Segoe UI", tamanhoFonte, negrito ? FontStyle.Bold : FontStyle.Regular),
        WordWrap = false
      };
    }

    protected static XRTableRow CriarLinha(XRTable tabela)
    {
      // Every row is 20 high and is appended at the end, so rows print in the order they are
      // created.
      var linha = new XRTableRow { HeightF = 20 };
      tabela.Rows.Add(linha);
      return linha;
    }

    /// <summary>
    /// Non-bold cells keep the table's 8.25 font. The padding adds 3 units on the left and right
    /// only.
    /// </summary>
    protected static XRTableCell CriarCelula(XRTableRow linha, string texto, float largura, bool negrito = false, TextAlignment alinhamento = TextAlignment.MiddleLeft, Color? fundo = null)
    {
      var celula = new XRTableCell
      {
        Text = texto,
        WidthF = largura,
        TextAlignment = alinhamento,
        Padding = new PaddingInfo(3, 3, 0, 0)
      };

      if (negrito)
        celula.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold);

      if (fundo.HasValue)
        celula.BackColor = fundo.Value;

      linha.Cells.Add(celula);
      return celula;
    }

    protected ParticipanteCotacaoDto ObterParticipante(string referencia)
    {
      // Returns null when no participant has that id.
      return CotacaoDto.Participantes.ToListEmptyWhenNull().FirstOrDefault(x => x.Id == referencia);
    }

    protected PropostaItemDto ObterProposta(ParticipanteCotacaoDto participante, string itemReferencia)
    {
      // Returns null when there is no participant or it has no current answer. Callers treat null
      // as "no offer".
      if (participante == null || !participante.PossuiResposta)
        return null;

      return participante.RespostaCorrente.Propostas.ToListEmptyWhenNull().FirstOrDefault(x => x.ItemCotacaoReferencia == itemReferencia);
    }

    protected ApuracaoItemDto ObterApuracao(string itemReferencia)
    {
      // First evaluation for the item, or null when the item has none.
      return Apuracoes.FirstOrDefault(x => x.ItemCotacaoReferencia == itemReferencia);
    }

    #endregion
  }
}
