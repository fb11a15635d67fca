/*
 * List view model for Feriado records that gives ListaEntity the session, the active and inactive
 * sources, and the names of both form views.
 */
using MelriRa.Application.Main.Dto.Industrias.Feriados;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Feriados.Views;

namespace Otus.Modulo.Feriados.ViewModels
{
    public class FeriadoListaViewModel : ListaEntity<FeriadoDto, FeriadoViewModel, IFeriadoModuleService, Feriado>
    {
        public FeriadoListaViewModel(ISessao sessao, IEntityAtivos<FeriadoDto, IFeriadoModuleService> ativos,
                                     IEntityInativos<FeriadoDto, IFeriadoModuleService> inativos) :
            base(sessao, typeof (FeriadoFichaAdicionarView).Name, typeof (FeriadoFichaAtualizarView).Name, ativos, inativos)
        {
        }
    }
}
