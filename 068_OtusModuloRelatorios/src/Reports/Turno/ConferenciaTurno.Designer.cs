using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace Otus.Modulo.Relatorios.Reports.Turno
{
    partial class ConferenciaTurno
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void Abastecimentos_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.Abastecimentos.Any())
                : true;
        }

        private void Encerrantes_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.Encerrantes.Any())
                : true;
        }

        private void EstoquesFechamento_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.EstoquesFechamento.Any())
                : true;
        }

        private void ChequesRecebidos_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.ChequesRecebidos.Any())
                : true;
        }

        private void MovimentacoesAPrazo_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.MovimentacoesAPrazo.Any())
                : true;
        }

        private void ItensComprados_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.ItensComprados.Any())
                : true;
        }

        private void ItensVendidos_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.ItensVendidos.Any())
                : true;
        }

        private void Movimentacoes_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.Movimentacoes.Any())
                : true;
        }

        private void PagamentosOutrasContas_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.PagamentosOutrasContas.Any())
                : true;
        }

        private void Pagamentos_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.Pagamentos.Any())
                : true;
        }

        private void ParcelamentosPagar_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.ParcelamentosPagar.Any())
                : true;
        }

        private void Recebimentos_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.Recebimentos.Any())
                : true;
        }

        private void ParcelamentosReceber_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.ParcelamentosReceber.Any())
                : true;
        }


        #endregion

        private void RecebimentosVendasAVista_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.RecebimentosDeMovimentacoesAVista.Any())
                : true;
        }

        private void Especies_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.EspeciesRecebimento.Any())
                : true;
        }

        private void RedesCartao_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.RedeCartaoRecebidos.Any())
                : true;
        }

        private void ParcelasRecebidas_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.ParcelasRecebidas.Any())
                : true;
        }

        private void ParcelasGeradasDeRecebimentosParciais_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.ParcelasGeradasDeRecebimentosParciais.Any())
                : true;
        }

        private void CarteirasDigitaisPorTipo_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = this.DataSource as List<ConferenciaTurnoDto>;
            e.Cancel = dataSource != null
                ? !dataSource.Any(
                    x => x.CarteiraDigitalPorTipo.Any())
                : true;
        }

    }
}
