/*
 * Defines the standard CT-e option, code 1. When it is selected, its ViewModel type makes the
 * combobox build a ConhecimentoTransporteEletronicoPadraoViewModel.
 */
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Tipos
{
    public class ConhecimentoTransporteEletronico : TipoCte
    {
        public ConhecimentoTransporteEletronico()
            : base(1, "Conhecimento de transporte eletrônico (CT-e)")
        {
        }

        public override System.Type ViewModel => typeof(ConhecimentoTransporteEletronicoPadraoViewModel);
    }
}
