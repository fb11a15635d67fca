/*
 * Builds the DAV/OS by period report: ObterRelatorio sends the current filter selections to the
 * output movement report service, sorts the returned movements and accumulated items by the chosen
 * ordering, and binds the result as the report's data source. Several BeforePrint handlers then
 * suppress optional detail bands according to boolean options, and the defect option also decides
 * whether the plate/serial field is shown. Setting Favorito publishes an event through the system
 * event publisher.
 */
using Otus.Infraestrutura.Common.Service.Registry;
using Otus.Infraestrutura.Enumeradores.Tipos;
using Otus.Infraestrutura.Helpers;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using DevExpress.XtraReports.UI;
using DevExpress.XtraGrid.Columns;
using Otus.Infraestrutura.Enumeradores.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using DevExpress.LookAndFeel;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    public partial class DavsOsPorPeriodo : DevExpress.XtraReports.UI.XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        public bool Favorito
        {
            get { return _favorito; }
            // The field is updated before publishing, and an event is raised on every set, even
            // when the value does not change.
            set { _favorito = value; DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value)); }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Date, status and attendance filters are sent by their Codigo, while the movement
            // situation and DAV/OS type are passed as the selected items themselves.
            var documentoAuxiliaresPorPeriodoDto = await DadosSistema.GetService().Canal<IMovimentacaoSaidaRelatorioModuleService, Task<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.DocumentosAuxiliaresPorPeriodoDto>>(service => service.DavOsPorPeriodo(_situacoesMovimentacoes.ComboBox.ItemSelecionado, _filtrosData.ComboBox.ItemSelecionado.Codigo, _dataInicial.DataHora, _dataFinal.DataHora, _filtrosStatus.ComboBox.ItemSelecionado.Codigo, _filtrosAtendimento.ComboBox.ItemSelecionado.Codigo, _pessoa.Referencia, _vendedor.Referencia, _tipoDavOs.ComboBox.ItemSelecionado));
            // Codes 1, 2 and 3 sort movements by date, client and forecast date; any other code
            // keeps the order returned by the service.
            switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    {
                        documentoAuxiliaresPorPeriodoDto.Movimentacoes = documentoAuxiliaresPorPeriodoDto.Movimentacoes.OrderBy(x => x.Data);
                        break;
                    }
                case 2:
                    {
                        documentoAuxiliaresPorPeriodoDto.Movimentacoes = documentoAuxiliaresPorPeriodoDto.Movimentacoes.OrderBy(x => x.Cliente);
                        break;
                    }

                case 3:
                    {
                        documentoAuxiliaresPorPeriodoDto.Movimentacoes = documentoAuxiliaresPorPeriodoDto.Movimentacoes.OrderBy(x => x.DataPrevisao);
                        break;
                    }
            }

            switch (_ordenacoesItensAgrupadosComboBox.ComboBox.ItemSelecionado.Codigo)
            {
                case 1:
                    {
                        // ToInt makes internal codes sort numerically, so "9" comes before "10"
                        // instead of after it as with string ordering.
                        documentoAuxiliaresPorPeriodoDto.ItensAcumulados = documentoAuxiliaresPorPeriodoDto.ItensAcumulados.OrderBy(x => x.CodigoInterno.ToInt());
                        break;
                    }
                case 2:
                    {
                        documentoAuxiliaresPorPeriodoDto.ItensAcumulados = documentoAuxiliaresPorPeriodoDto.ItensAcumulados.OrderBy(x => x.Descricao);
                        break;
                    }
            }
            
            // Wrapping the single DTO in a one-element list gives the report one master record
            // whose nested collections feed the detail reports.
            DataSource = new List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.DocumentosAuxiliaresPorPeriodoDto>() { documentoAuxiliaresPorPeriodoDto };
            // The plate/serial field is hidden whenever the defect band is enabled, so only one of
            // the two is printed.
            placaSerialObjeto.Visible = !_exibirDefeitoObjeto.Valor;
            // A hidden field no longer reserves space: with TopF 20 and HeightF 15 the band is 35
            // high when visible and 20 when hidden.
            Detail3.HeightF = placaSerialObjeto.Visible ? placaSerialObjeto.TopF + placaSerialObjeto.HeightF : placaSerialObjeto.TopF;
            return this;
        }
        
        private void DetailReportItensMovimentacoes_BeforePrint(object sender, PrintEventArgs e)
        {
            // Cancelling BeforePrint skips this band entirely when item details are turned off;
            // the handlers below follow the same pattern for their own options.
            e.Cancel = !_exibirDetalhesItens.Valor;
        }

        private void DetailReport3_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = !_exibirAgrupamentoSituacaoEStatus.Valor;
        }

        private void defeitosObjeto_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = !_exibirDefeitoObjeto.Valor;
        }

        private void DetailReport_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = !_exibirAgrupadoPorItemConcluido.Valor;
        }

        private void DetailReport5_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = !_exibirAgrupadoPorItemCancelado.Valor;
        }

        protected override void Dispose(bool disposing)
        {
            // components may be null when the designer created no components, so it is disposed
            // only when present.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
