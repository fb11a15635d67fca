/*
 * Lists incidences through ListaEntity, specialised for the incidence DTO, view model, module
 * service contract and CustoIndireto. The constructor passes the session, the add and update view
 * names, and the active and inactive entry sources to the base class. Taking the names from
 * typeof(...).Name keeps them matched to the view classes.
 */
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCustoIndireto;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.CustosIndiretos.Views;

namespace Otus.Modulo.CustosIndiretos.ViewModels
{
    public class IncidenciaCustoIndiretoListaViewModel : ListaEntity<IncidenciaCustoIndiretoDto, IncidenciaCustoIndiretoViewModel, IIncidenciaCustoIndiretoModuleService, CustoIndireto>
    {
        public IncidenciaCustoIndiretoListaViewModel(ISessao sessao, IEntityAtivos<IncidenciaCustoIndiretoDto, IIncidenciaCustoIndiretoModuleService> ativos, IEntityInativos<IncidenciaCustoIndiretoDto, IIncidenciaCustoIndiretoModuleService> inativos)
            : base(sessao, typeof(IncidenciaCustoIndiretoFichaAdicionarView).Name, typeof(IncidenciaCustoIndiretoFichaAtualizarView).Name, ativos, inativos)
        {
        }
    }
}
