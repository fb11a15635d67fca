/*
 * List screen for production phases. It passes the session, the active and inactive record
 * sources, and the add and update view names to the generic list base.
 */
using MelriRa.Application.Main.Dto.Industrias.FasesProducao;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.FasesProducao.Views;

namespace Otus.Modulo.FasesProducao.ViewModels
{
    public class FaseProducaoListaViewModel : ListaEntity<FaseProducaoDto, FaseProducaoViewModel, IFaseProducaoModuleService, FaseProducao>
    {
        public FaseProducaoListaViewModel(ISessao sessao,
            IEntityAtivos<FaseProducaoDto, IFaseProducaoModuleService> ativos,
            IEntityInativos<FaseProducaoDto, IFaseProducaoModuleService> inativos)
            : base(sessao, 
                    typeof(FaseProducaoFichaAdicionarView).Name, 
                     typeof(FaseProducaoFichaAtualizarView).Name, 
                     ativos, inativos)
        { }
    }
}
