/*
 * A form for one percentual that uses the same view model type for both generic arguments. All
 * behaviour comes from FichaBaseCallBack.
 */
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels
{
    public class PercentualReformaTributariaFichaViewModel : FichaBaseCallBack<PercentualReformaTributariaViewModel, PercentualReformaTributariaViewModel>
    {
        public PercentualReformaTributariaFichaViewModel()
        {
        }
    }
}
