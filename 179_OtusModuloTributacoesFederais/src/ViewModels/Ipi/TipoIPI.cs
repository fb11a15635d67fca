/*
 * Common base for the entries of the IPI type combo box, each of which produces its own IPIDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public abstract class TipoIPI : ViewModelValidationBase
    {
        public abstract IPIDto Dto();
    }
}
