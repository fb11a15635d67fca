/*
 * Print-time handlers for a service-order report. When the hour flag label reads "True", the
 * quantity label is rewritten as hours and minutes. The detail report's row-changed event stores
 * the current row index in _itemAtual, and the stock subreport reads that index to decide whether
 * to show stock details for the matching non-service item.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Servicos;
using MelriRa.Domain.Core.Localization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Controls;
using DevExpress.XtraReports.UI;

namespace Otus.Infraestrutura.Reports.DavOs
{
    public partial class RelatorioOrdemServico : RelatorioMovimentacao
    {
        void lblQuantidade_BeforePrint(object sender, PrintEventArgs e)
        {
            // Only quantities flagged as hours are reformatted; all others print as they are.
            if (lblIsHora.Text != "True")
            {
                return;
            }
            try
            {
                int horas = (int)HelperString.ToDecimal(lblQuantidade.Text, 10, 0);
                // The whole part becomes the hours; the fractional part is scaled by 100, rounded
                // and multiplied by 60.
                int minutos = (int)Math.Round(((HelperString.ToDecimal(lblQuantidade.Text, 10, 0) - horas)) * 100, MidpointRounding.AwayFromZero) * 60;
                lblQuantidade.Text = string.Format("{0}:{1}", HelperString.CopiarTexto(horas.ToStringLeftZero(3), 3),
                    HelperString.CopiarTexto(minutos.ToStringLeftZero(2), 2));
            }
            catch (Exception)
            {
            }
        }
        void defeito_BeforePrint(object sender, PrintEventArgs e)
        {
            var label = sender as XRLabel;
            // Senders that are not XRLabel are ignored.
            if (label.IsNull())
            {
                return;
            }
            label.Text = label.Text;
        }
        void diagnostico_BeforePrint(object sender, PrintEventArgs e)
        {
            var label = sender as XRLabel;
            if (label.IsNull())
            {
                return;
            }
            label.Text = label.Text;
        }

        private void DetalheEstoque_BeforePrint(object sender, PrintEventArgs e)
        {
            var subreport = (XRSubreport)sender;
            // _itemAtual counts only non-service items, so the detail rows are taken to line up
            // with this filtered list.
            var itemServicoEcfExport = _movimentacao.Itens.Where(x => !x.ProdutoServico.IsServico).ElementAtOrDefault(_itemAtual);
            // The subreport is shown only for an existing, non-cancelled item with a non-empty
            // stock information list; in every other case it is hidden.
            if (itemServicoEcfExport != null && !itemServicoEcfExport.Cancelado && itemServicoEcfExport.Estoque.InformacoesEstoqueRelatorioLista != null && itemServicoEcfExport.Estoque.InformacoesEstoqueRelatorioLista.Any())
            {
                subreport.Visible = true;
                subreport.ReportSource = new RelatorioDinamico(itemServicoEcfExport.Estoque.InformacoesEstoqueRelatorioLista, 2, 120);
            }
            else
            {
                subreport.Visible = false;
            }
        }

        private void DetailReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Keeps the row index that DetalheEstoque_BeforePrint uses.
            _itemAtual = e.CurrentRow;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
