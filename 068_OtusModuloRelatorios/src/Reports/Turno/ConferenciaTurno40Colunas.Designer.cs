using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.Relatorios.Reports.Turno
{
    partial class ConferenciaTurno40Colunas
    {
        #region IDisposable

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void ChequesRecebidos_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = DataSource as List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ConferenciaTurnoDto>;
            e.Cancel = dataSource == null || !dataSource.Any(x => x.ChequesRecebidos.Any());
        }

        private void MovimentacoesAPrazo_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = DataSource as List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ConferenciaTurnoDto>;
            e.Cancel = dataSource == null || !dataSource.Any(x => x.MovimentacoesAPrazo.Any());
        }

        private void ItensComprados_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = DataSource as List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ConferenciaTurnoDto>;
            e.Cancel = dataSource == null || !dataSource.Any(x => x.ItensComprados.Any());
        }

        private void ItensVendidos_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = DataSource as List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ConferenciaTurnoDto>;
            e.Cancel = dataSource == null || !dataSource.Any(x => x.ItensVendidos.Any());
        }

        private void Movimentacoes_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = DataSource as List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ConferenciaTurnoDto>;
            e.Cancel = dataSource == null || !dataSource.Any(x => x.Movimentacoes.Any());
        }

        private void PagamentoOutrasContas_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = DataSource as List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ConferenciaTurnoDto>;
            e.Cancel = dataSource == null || !dataSource.Any(x => x.PagamentosOutrasContas.Any());
        }

        private void Pagamentos_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = DataSource as List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ConferenciaTurnoDto>;
            e.Cancel = dataSource == null || !dataSource.Any(x => x.Pagamentos.Any());
        }

        private void ParcelamentosPagar_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = DataSource as List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ConferenciaTurnoDto>;
            e.Cancel = dataSource == null || !dataSource.Any(x => x.ParcelamentosPagar.Any());
        }

        private void Recebimentos_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = DataSource as List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ConferenciaTurnoDto>;
            e.Cancel = dataSource == null || !dataSource.Any(x => x.Recebimentos.Any());
        }

        private void ParcelamentosReceber_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = DataSource as List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ConferenciaTurnoDto>;
            e.Cancel = dataSource == null || !dataSource.Any(x => x.ParcelamentosReceber.Any());
        }

        private void RecebimentosVendasAVista_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = DataSource as List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ConferenciaTurnoDto>;
            e.Cancel = dataSource == null || !dataSource.Any(x => x.RecebimentosDeMovimentacoesAVista.Any());
        }

        private void RedeCartaoRecebidos_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = DataSource as List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ConferenciaTurnoDto>;
            e.Cancel = dataSource == null || !dataSource.Any(x => x.RedeCartaoRecebidos.Any());
        }

        private void CarteirasDigitaisPorTipo_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var dataSource = DataSource as List<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ConferenciaTurnoDto>;
            e.Cancel = dataSource == null || !dataSource.Any(x => x.CarteiraDigitalPorTipo.Any());
        }
    }
}
