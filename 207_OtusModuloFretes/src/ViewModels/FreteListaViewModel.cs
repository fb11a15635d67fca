/*
 * Freight list screen that hands the generic list base the session, the active and inactive data
 * sources, and the add and update view names. The names come from the view types, so they match
 * the names FreteModulo registers for navigation.
 */
using MelriRa.Application.Main.Dto.Cadastros.Fretes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Fretes.Views;

namespace Otus.Modulo.Fretes.ViewModels
{
    public class FreteListaViewModel : ListaEntity<FreteDto, FreteViewModel, IFreteModuleService, Frete>
    {
        public FreteListaViewModel(ISessao sessao, IEntityAtivos<FreteDto, IFreteModuleService> ativos, IEntityInativos<FreteDto, IFreteModuleService> inativos) 
            : base(sessao, typeof(FreteFichaAdicionarView).Name, typeof(FreteFichaAtualizarView).Name, ativos, inativos)
        {
        }
    }
}
