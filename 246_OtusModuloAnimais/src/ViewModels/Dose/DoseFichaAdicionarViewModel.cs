/*
 * Specializes FichaAdicionarComConfirmacao for doses by tying DoseDto, DoseViewModel and
 * IDoseModuleService together; the constructor only forwards the IWService to the base.
 */
using MelriRa.Application.Main.Dto.Cadastros.Doses;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels.Dose
{
    public class DoseFichaAdicionarViewModel : FichaAdicionarComConfirmacao<DoseDto, DoseViewModel, IDoseModuleService>
    {
        public DoseFichaAdicionarViewModel(IWService service)
            : base(service)
        {

        }
    }
}
