using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.ProdutosServicos.Views.Localizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Localizacoes
{
    /// <summary>
    /// Location list with add, activate and deactivate. The add screen is referred to by the type
    /// name of LocalizacaoFichaAdicionarView, so renaming that class changes the key.
    /// </summary>
    public class LocalizacaoListaViewModel : ListaEntityAdicionarAtivarDesativar<LocalizacaoDto, LocalizacaoViewModel, ILocalizacaoModuleService, Localizacao>
    {
        public LocalizacaoListaViewModel(IWService service, ISessao sessao, IEntityAtivos<LocalizacaoDto, ILocalizacaoModuleService> ativos, IEntityInativos<LocalizacaoDto, ILocalizacaoModuleService> inativos)
            : base(service, sessao, typeof(LocalizacaoFichaAdicionarView).Name, ativos, inativos)
        {
        }
    }
}
