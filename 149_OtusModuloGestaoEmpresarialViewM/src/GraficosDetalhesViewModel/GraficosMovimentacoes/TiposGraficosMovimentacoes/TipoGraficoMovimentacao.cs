/*
 * Base for each chart type in the movement chart selector. Each type has a fixed description, a
 * numeric code and a print tag, and rebuilds its own bindable chart data from a batch of
 * movements.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosMovimentacoes.TiposGraficosMovimentacoes
{
    public abstract class TipoGraficoMovimentacao : BindableBase
    {
        protected TipoGraficoMovimentacao()
        {
        }

        public abstract string Descricao { get; }

        public abstract int Codigo { get; }

        public abstract string Tag { get; }

        /// <summary>
        /// The selector calls this on every item each time movements are delivered.
        /// </summary>
        public abstract void AtualizarGrafico(IEnumerable<MovimentacaoGraficoDto> movimentacoes);
    }
}
