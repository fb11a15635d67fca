/*
 * Specializes FichaAdicionarComConfirmacao for the TipoAdministracaoDto,
 * TipoAdministracaoViewModel and ITipoAdministracaoModuleService trio; the constructor only
 * forwards the IWService to the base.
 */
using MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels.TipoAdministracao
{
    public class TipoAdministracaoFichaAdicionarViewModel : FichaAdicionarComConfirmacao<TipoAdministracaoDto, TipoAdministracaoViewModel, ITipoAdministracaoModuleService>
    {
        public TipoAdministracaoFichaAdicionarViewModel(IWService service)
            : base(service)
        {

        }
    }
}
