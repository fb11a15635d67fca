/*
 * Chart type with code 01. It splits an account's movements into credits and debits and totals
 * each per calendar day, giving two series of DataHoraValor points computed once in the
 * constructor.
 */
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosContas.TiposGraficosContas
{
    public class TotalPorDia : TipoGraficoConta
    {
        public TotalPorDia(IEnumerable<MovimentoDto> movimentosConta)
        {
            AtualizarGrafico(movimentosConta);
        }

        public override string Descricao => "Total de entradas e saídas da conta por dia";

        public override int Codigo => 01;

        public override string Tag => "ContaTotalPorDia";

        public IEnumerable<DataHoraValor> Entradas
        {
            get { return GetProperty(() => Entradas); }
            set { SetProperty(() => Entradas, value); }
        }

        public IEnumerable<DataHoraValor> Saidas
        {
            get { return GetProperty(() => Saidas); }
            set { SetProperty(() => Saidas, value); }
        }

        private void AtualizarGrafico(IEnumerable<MovimentoDto> movimentosConta)
        {
            // Grouping on Data.Date drops the time: credits of 10 and 15 at different hours of one
            // day become one point at that day's midnight worth 25. Days without movements get no
            // point, and empty input gives empty series. Because AsEnumerable keeps the query
            // deferred, it is re-run over movimentosConta on each enumeration.
            Entradas =
                movimentosConta.Where(c => c.Credito)
                    .GroupBy(c => c.Data.Date)
                    .Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Valor)))
                    .AsEnumerable();

            Saidas =
                movimentosConta.Where(c => !c.Credito)
                    .GroupBy(c => c.Data.Date)
                    .Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Valor)))
                    .AsEnumerable();
        }
    }
}
