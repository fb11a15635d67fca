/*
 * Report printing contract built on DevExpress XtraReports and WPF views. It prints receipts from
 * a QuitadoDto or from a list of payments, and reports from grid view models. It also generates
 * reports automatically to a file, exports CSV, extracts subreports from a grid or tab control,
 * and prints 40-column output.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IImpressaoRelatorioService
    {
        void ImprimirRecibo(QuitadoDto quitado);
        void ImprimirRecibo(IEnumerable<PagamentoRecebimentoDto> itens);
        /// <summary>
        /// tagSegundoGrid is null when omitted, so a second grid is optional; both ObterSubReport
        /// methods share that default.
        /// </summary>
        Task ImprimirRelatorioComGridControl(IViewModelImprimirGrid viewModelImprimir, FrameworkElement view, string tagSegundoGrid = null);
        void ImprimirRelatorio(IViewModelItemImprimirRelatorio viewModelImprimir);
        void EnviarPortalContador(IViewModelItemImprimirRelatorio viewModelImprimir);
        /// <summary>
        /// Covers the period from periodoInicio to periodoFim, writes to caminhoArquivo, and takes
        /// a flag for the accountant portal.
        /// </summary>
        Task GerarRelatorioAutomaticoAsync(IViewModelItemImprimirRelatorio viewModel, string caminhoArquivo, bool enviarPortalContador, DateTime periodoInicio, DateTime periodoFim);
        void ExportarDadosCsv(IViewModelItemImprimirRelatorio viewModelImprimir);
        XtraReport ObterSubReportGridControl(IViewModelImprimirGrid viewModel, FrameworkElement view, string tagSegundoGrid = null);
        XtraReport ObterSubReportDxTabControl(IViewModelImprimirGrid viewModel, FrameworkElement view, string tagSegundoGrid = null);
        Task ImprimirRelatorio40ColunasAsync(XtraReport subReport, string titulo, string subtitulo);

        Task EnviarRecibo(QuitadoDto quitado);

        Task CompartilharReciboWhatsApp(QuitadoDto quitado);

        void PreviewRelatorio(IReport relatorio);
    }
}
