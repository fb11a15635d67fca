/*
 * Chart type with code 02. Once, in the constructor, it sums all credit movements and all debit
 * movements of an account into a two-item list labelled "Entradas" and "Saídas"; Dispose releases
 * that list.
 */
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosContas.TiposGraficosContas
{
    public class TotalPorPeriodo : TipoGraficoConta, IDisposable
    {
        public TotalPorPeriodo(IEnumerable<MovimentoDto> movimentosConta)
        {
            AtualizarGrafico(movimentosConta);
        }

        public override string Descricao => "Total de entradas e saídas da conta no período";

        public override int Codigo => 02;

        public override string Tag => "ContaTotalPorPeriodo";

        public Lista<DescricaoValor> TotalEntradasSaidas
        {
            get { return GetProperty(() => TotalEntradasSaidas); }
            set { SetProperty(() => TotalEntradasSaidas, value); }
        }

        private void AtualizarGrafico(IEnumerable<MovimentoDto> movimentosConta)
        {
            // Movements with Credito true count as entries and all others as exits: credits of 100
            // and 50 plus a debit of 30 give 150 and 30. Summing no movements gives 0.
            var totalEntradas = movimentosConta.Where(c => c.Credito).Select(c => c.Valor).Sum(valor => valor);
            var totalSaidas = movimentosConta.Where(c => !c.Credito).Select(c => c.Valor).Sum(valor => valor);

            // Entries are always added before exits, so index 0 is Entradas and index 1 is Saídas.
            TotalEntradasSaidas = new Lista<DescricaoValor>();
            TotalEntradasSaidas.Adicionar(new DescricaoValor("Entradas", totalEntradas));
            TotalEntradasSaidas.Adicionar(new DescricaoValor("Saídas", totalSaidas));
        }

        public void Dispose()
        {
            TotalEntradasSaidas?.Dispose();
            TotalEntradasSaidas = null;
        }
    }
}
