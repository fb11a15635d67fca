/*
 * Builds the landscape comparison grid. A header row holds item, quantity, one column per supplier
 * that answered, and a reason column. Each item gets one row with every supplier's offer, and the
 * winner's cell is highlighted. Summary rows per supplier follow, then a final row that sums the
 * winning price times quantity over all items with a winner. Supplier columns split whatever width
 * the fixed columns leave. Quantities are looked up by item id in the quote's item list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Cotacoes.Reports
{
  /// <summary>
  /// Mapa comparativo da cotação: lista todos os itens versus os fornecedores participantes, mostrando o
  /// preço ofertado de cada um, o valor total de cada fornecedor e — destacado em cor — o vencedor de cada
  /// item.
  /// </summary>
  public class ImpressoMapaComparativoCotacao : ImpressoCotacaoBase
  {
    private const float LarguraColunaItem = 220;
    private const float LarguraColunaQuantidade = 60;
    private const float LarguraColunaMotivo = 190;

    public ImpressoMapaComparativoCotacao(CotacaoDto cotacaoDto, IEnumerable<ApuracaoItemDto> apuracoesAtuais = null)
      : base(cotacaoDto, apuracoesAtuais)
    {
      // Set here so Processar computes the usable width from the landscape page.
      Landscape = true;
    }

    public override string Descricao
    {
      get { return "Mapa comparativo da cotação"; }
    }

    protected override string Titulo
    {
      get { return "Mapa comparativo de cotação de compra"; }
    }

    protected override void MontarConteudo(XRTable tabela, float larguraUtil)
    {
      // Only participants flagged as having answered get a column.
      var participantes = CotacaoDto.Participantes.ToListEmptyWhenNull().Where(x => x.Respondeu).ToList();
      var itens = CotacaoDto.Itens.ToListEmptyWhenNull();

      // With no answering supplier or no items, the table holds one full-width cell with this
      // message and nothing else.
      if (!participantes.Any() || !itens.Any())
      {
        CriarCelula(CriarLinha(tabela), "Nenhum fornecedor respondeu esta cotação.", larguraUtil);
        return;
      }

      // fornecedores dividem a largura que sobrar depois das colunas de item, quantidade e motivo
      float larguraFornecedor = (larguraUtil - LarguraColunaItem - LarguraColunaQuantidade - LarguraColunaMotivo) / participantes.Count;

      // cabeçalho
      var cabecalho = CriarLinha(tabela);
      CriarCelula(cabecalho, "Item", LarguraColunaItem, true, TextAlignment.MiddleLeft, CorCabecalho);
      CriarCelula(cabecalho, "Qtde", LarguraColunaQuantidade, true, TextAlignment.MiddleCenter, CorCabecalho);

      foreach (var participante in participantes)
        CriarCelula(cabecalho, participante.Fornecedor.Nome, larguraFornecedor, true, TextAlignment.MiddleCenter, CorCabecalho);

      CriarCelula(cabecalho, "Por que venceu", LarguraColunaMotivo, true, TextAlignment.MiddleLeft, CorCabecalho);

      foreach (var item in itens)
      {
        var linha = CriarLinha(tabela);
        CriarCelula(linha, item.Descricao, LarguraColunaItem);
        CriarCelula(linha, string.Format("{0:N2}", item.Quantidade), LarguraColunaQuantidade, false, TextAlignment.MiddleCenter);

        // Looked up once per item and reused for every supplier cell and for the reason cell.
        var apuracao = ObterApuracao(item.Id);
        foreach (var participante in participantes)
        {
          PropostaItemDto proposta = ObterProposta(participante, item.Id);
          // A cell is the winner only if the evaluation exists, has a winner, and that winner's
          // reference equals this participant's id.
          bool vencedor = apuracao != null && apuracao.PossuiVencedor && apuracao.ParticipanteVencedorReferencia == participante.Id;
          string texto;

          // No offer shows a dash and an unavailable offer shows a word. Otherwise the unit price
          // is shown as currency, with the offered brand appended only when it differs from the
          // item's brand ignoring case ("ACME" against "Acme" adds nothing, "Beta" adds "
          // (Beta)").
          if (proposta == null)
            texto = "—";
          else if (!proposta.Disponivel)
            texto = "Indisponível";
          else
          {
            texto = string.Format("{0:C}", proposta.PrecoUnitario);
            if (!string.IsNullOrWhiteSpace(proposta.MarcaOfertada) && !proposta.MarcaOfertada.Equals(item.Marca, StringComparison.OrdinalIgnoreCase))
              texto += string.Format(" ({0})", proposta.MarcaOfertada);
          }

          CriarCelula(linha, texto, larguraFornecedor, vencedor, TextAlignment.MiddleCenter, vencedor ? CorVencedor : (Color?)null);
        }

        var celulaMotivo = CriarCelula(linha, ObterMotivoEscolha(apuracao), LarguraColunaMotivo);
        // Only the reason cell wraps, and it can grow the row to fit long justifications.
        celulaMotivo.WordWrap = true;
        celulaMotivo.CanGrow = true;
      }

      // bloco de resumo do fornecedor: prazos, frete, custos e totais
      MontarLinhaResumo(tabela, participantes, larguraFornecedor, "Prazo de entrega",
        p => !p.PossuiResposta || p.RespostaCorrente.PrazoEntregaDias <= 0 ? "—" : string.Format("{0} dia(s)", p.RespostaCorrente.PrazoEntregaDias));

      // Zero or negative payment days print as cash payment.
      MontarLinhaResumo(tabela, participantes, larguraFornecedor, "Prazo de pagamento",
        p => !p.PossuiResposta || p.RespostaCorrente.CondicaoPagamentoDias <= 0 ? "À vista" : string.Format("{0} dia(s)", p.RespostaCorrente.CondicaoPagamentoDias));

      // Zero freight prints as included; otherwise the value and the freight type's description.
      MontarLinhaResumo(tabela, participantes, larguraFornecedor, "Frete",
        p => !p.PossuiResposta || p.RespostaCorrente.ValorFrete <= 0
          ? "Incluso"
          : string.Format("{0:C} ({1})", p.RespostaCorrente.ValorFrete, HelperEnum.RetornarDescricao(p.RespostaCorrente.TipoFrete)));

      MontarLinhaResumo(tabela, participantes, larguraFornecedor, "Outros custos",
        p => !p.PossuiResposta || p.RespostaCorrente.ValorOutrosCustos <= 0 ? "-" : string.Format("{0:C}", p.RespostaCorrente.ValorOutrosCustos));

      // Unit price times quantity, summed over the supplier's available offers only.
      MontarLinhaResumo(tabela, participantes, larguraFornecedor, "Total ofertado",
        p => string.Format("{0:C}", ObterTotalOfertado(p)), negrito: true);

      // Number of evaluations whose winner is this supplier.
      MontarLinhaResumo(tabela, participantes, larguraFornecedor, "Itens vencidos",
        p => Apuracoes.Count(x => x.PossuiVencedor && x.ParticipanteVencedorReferencia == p.Id).ToString(), negrito: true);

      // total da compra: soma de cada item vencedor multiplicado pela quantidade
      if (Apuracoes.Any(x => x.PossuiVencedor))
      {
        // Example: winners at 10 with quantity 3 and 5 with quantity 2 give 40. An item id missing
        // from the item list adds 0.
        decimal totalVencedores = Apuracoes.Where(x => x.PossuiVencedor).Sum(x => x.PrecoUnitario * ObterQuantidadeItem(x.ItemCotacaoReferencia));

        var linhaTotal = CriarLinha(tabela);
        // The 60 matches the quantity column, so this label spans item plus quantity. The value
        // cell spans all supplier columns, keeping the row width equal to the others.
        CriarCelula(linhaTotal, "Total da compra com os vencedores (sem rateios)", LarguraColunaItem + 60, true);
        CriarCelula(linhaTotal, string.Format("{0:C}", totalVencedores), larguraFornecedor * participantes.Count, true, TextAlignment.MiddleRight, CorVencedor);
        CriarCelula(linhaTotal, string.Empty, LarguraColunaMotivo);
      }
    }

    private void MontarLinhaResumo(XRTable tabela, List<ParticipanteCotacaoDto> participantes, float larguraFornecedor, string rotulo, Func<ParticipanteCotacaoDto, string> valor, bool negrito = false)
    {
      var linha = CriarLinha(tabela);
      // The label covers the item and quantity columns, so the supplier cells line up under the
      // header.
      CriarCelula(linha, rotulo, LarguraColunaItem + LarguraColunaQuantidade, true, TextAlignment.MiddleLeft, CorCabecalho);

      foreach (var participante in participantes)
        CriarCelula(linha, valor(participante), larguraFornecedor, negrito, TextAlignment.MiddleCenter);

      // An empty reason cell completes the row so its width matches the header.
      CriarCelula(linha, string.Empty, LarguraColunaMotivo);
    }

    /// <summary>Monta o texto da coluna "Por que venceu" de cada item: o motivo da escolha automática ou a
    /// justificativa da decisão manual do comprador.</summary>
    private static string ObterMotivoEscolha(ApuracaoItemDto apuracao)
    {
      // Without an evaluation or a winner the reason is a dash.
      if (apuracao == null || !apuracao.PossuiVencedor)
        return "—";

      if (!apuracao.DecisaoManual)
        return apuracao.MotivoEscolha.ToStringEmptyWhenNull();

      // Trim drops the trailing space left when the justification is empty.
      return string.Format("Escolha manual do comprador. {0}", apuracao.JustificativaDecisao).Trim();
    }

    private decimal ObterTotalOfertado(ParticipanteCotacaoDto participante)
    {
      // A supplier with no current answer totals 0.
      if (!participante.PossuiResposta)
        return 0;

      // só itens disponíveis entram no total
      return participante.RespostaCorrente.Propostas.ToListEmptyWhenNull()
                         .Where(x => x.Disponivel)
                         .Sum(x => x.PrecoUnitario * ObterQuantidadeItem(x.ItemCotacaoReferencia));
    }

    private decimal ObterQuantidadeItem(string itemReferencia)
    {
      var item = CotacaoDto.Itens.ToListEmptyWhenNull().FirstOrDefault(x => x.Id == itemReferencia);
      // Unknown item ids count as quantity 0, so their prices add nothing to any total.
      return item != null ? item.Quantidade : 0;
    }
  }
}
