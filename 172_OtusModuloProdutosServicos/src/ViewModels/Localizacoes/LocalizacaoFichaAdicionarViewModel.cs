using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Localizacoes
{
    /// <summary>
    /// Add screen for locations. Its behaviour, including the confirmation step, comes from the
    /// generic base working through ILocalizacaoModuleService.
    /// </summary>
    public class LocalizacaoFichaAdicionarViewModel : FichaAdicionarComConfirmacao<LocalizacaoDto, LocalizacaoViewModel, ILocalizacaoModuleService>
    {
        public LocalizacaoFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
