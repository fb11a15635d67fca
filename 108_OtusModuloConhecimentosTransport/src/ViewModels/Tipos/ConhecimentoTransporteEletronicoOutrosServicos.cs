/*
 * Defines the other-services CT-e option, code 2. When it is selected, the combobox instantiates
 * ConhecimentoTransporteEletronicoOutrosServicosViewModel from the type exposed by ViewModel.
 */
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsOutrosServicos;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Tipos
{
    public class ConhecimentoTransporteEletronicoOutrosServicos : TipoCte
    {
        public ConhecimentoTransporteEletronicoOutrosServicos()
            : base(2, "Conhecimento de transporte eletrônico - Outros serviços (CT-e OS)")
        {
        }

        public override System.Type ViewModel => typeof(ConhecimentoTransporteEletronicoOutrosServicosViewModel);
    }
}
