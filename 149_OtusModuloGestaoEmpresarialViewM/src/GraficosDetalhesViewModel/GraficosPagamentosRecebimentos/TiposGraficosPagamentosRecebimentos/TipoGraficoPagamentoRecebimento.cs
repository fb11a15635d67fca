/*
 * Defines what every payments-and-receipts chart type provides: a fixed description, a numeric
 * code and a tag to identify it, and AtualizarGrafico, which recomputes the chart's data from the
 * records passed in.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosPagamentosRecebimentos.TiposGraficosPagamentosRecebimentos
{
    public abstract class TipoGraficoPagamentoRecebimento : BindableBase
    {
        public abstract string Descricao { get; }
        public abstract int Codigo { get; }
        public abstract string Tag { get; }

        public abstract void AtualizarGrafico(IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto> pagamentosRecebimentos);
    }
}
