/*
 * Base for account chart types; GraficoContasViewModel sends the selected type's Tag and Descricao
 * to the print service.
 */
using DevExpress.Mvvm;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosContas.TiposGraficosContas
{
    public abstract class TipoGraficoConta : BindableBase
    {
        public abstract string Descricao { get; }
        public abstract int Codigo { get; }
        public abstract string Tag { get; }
    }
}
