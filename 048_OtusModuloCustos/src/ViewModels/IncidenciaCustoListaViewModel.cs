/*
 * Defines the incidence list, also used as the picker opened from CustoViewModel's search command.
 * ListaEntity receives the session, the add and update view names from nameof, and the active and
 * inactive sources. Unlike the cost list, it is given no service.
 */
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCusto;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Custos.Views;

namespace Otus.Modulo.Custos.ViewModels
{
    public class IncidenciaCustoListaViewModel : ListaEntity<IncidenciaCustoDto, IncidenciaCustoViewModel, IIncidenciaCustoModuleService, Custo>
    {
        public IncidenciaCustoListaViewModel(ISessao sessao, IEntityAtivos<IncidenciaCustoDto, IIncidenciaCustoModuleService> ativos, IEntityInativos<IncidenciaCustoDto, IIncidenciaCustoModuleService> inativos)
            : base(sessao, nameof(IncidenciaCustoFichaAdicionarView), nameof(IncidenciaCustoFichaAtualizarView), ativos, inativos)
        {
        }
    }
}
