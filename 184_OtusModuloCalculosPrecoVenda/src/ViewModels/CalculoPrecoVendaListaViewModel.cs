/*
 * List view model for AlteracaoPrecoDto records, built on ListaEntityPersonalizado with
 * CalculoPrecoVenda as its last type argument. It adds only the type names of the add and update
 * views, which match the names the module registers for navigation.
 */
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.CalculosPrecoVenda.Views;

namespace Otus.Modulo.CalculosPrecoVenda.ViewModels
{
    public class CalculoPrecoVendaListaViewModel : ListaEntityPersonalizado<AlteracaoPrecoDto, CalculoPrecoVendaViewModel, IAlteracaoPrecoModuleService, CalculoPrecoVenda>
    {
        /// <summary>
        /// Unity calls this constructor with the session and the named active and inactive sources
        /// from the module's InjectionConstructor.
        /// </summary>
        public CalculoPrecoVendaListaViewModel(
            ISessao sessao,
            IEntityAtivos<AlteracaoPrecoDto, IAlteracaoPrecoModuleService> ativos,
            IEntityInativos<AlteracaoPrecoDto, IAlteracaoPrecoModuleService> inativos)
                :base(
                    sessao,
                    typeof(CalculoPrecoVendaFichaAdicionarView).Name,
                    typeof(CalculoPrecoVendaFichaAtualizarView).Name, 
                    ativos,
                    inativos)
        {
            
        }
    }
}
