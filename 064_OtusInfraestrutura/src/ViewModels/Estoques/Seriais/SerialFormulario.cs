/*
 * Builds the serial form by wrapping the Dto of a SerialViewModelBase and registering one main
 * SerialAbaViewModel tab. The tab receives that same view model, so the form and the tab share it.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Estoques.Seriais
{
    public class SerialFormulario : FormularioEntity<EstoqueSerialDto>
    {
        public SerialFormulario(SerialViewModelBase serialViewModelBase) : base(serialViewModelBase.Dto)
        {
            AdicionarProjetarAbas(
                new SerialAbaViewModel(serialViewModelBase)              
            );
        }
    }
}
