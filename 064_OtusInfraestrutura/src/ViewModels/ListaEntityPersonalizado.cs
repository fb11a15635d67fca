/*
 * Maintenance list with active and inactive search options. It also looks in incoming navigation
 * parameters for an IParametroPersonalizado and hands it to the search before the base class
 * handles the navigation.
 */
using System.Linq;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaEntityPersonalizado<TDto, TViewModel, TService, TModulo> : ListaManutencaoBase<TDto, TViewModel, TModulo>
        where TDto : class
        where TViewModel : class, IViewModelPrincipal, new()
        where TService : IPesquisaAvancadaService
    {
        protected ListaEntityPersonalizado(ISessao sessao, string viewAdicionarFicha, string viewAtualizarFicha, IEntityAtivos<TDto, TService> ativos, IEntityInativos<TDto, TService> inativos) : 
            base(sessao, viewAdicionarFicha, viewAtualizarFicha)
        {
            Pesquisa.AdicionarOpcao(ativos as OpcaoBase);
            Pesquisa.AdicionarOpcao(inativos as OpcaoBase);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Takes the first parameter value implementing IParametroPersonalizado; with none,
            // valor is null and the search is left as is.
            var valor = navigationParameters.FirstOrDefault(x => x.Value.Is<IParametroPersonalizado>()).Value as IParametroPersonalizado;
            
            if(valor != null)
                Pesquisa.SetarParametroPersonalizado(valor);

            // Called after configuring the search, so base handling sees the custom parameter
            // already set.
            base.OnParametroInformado(sender, navigationParameters);
        }
    }
}
