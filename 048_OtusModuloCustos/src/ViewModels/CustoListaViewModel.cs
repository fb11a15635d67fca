/*
 * Defines the cost list. ListaReferencia receives the session, the type names of the add and
 * update views as navigation targets, the service, and the active and inactive record sources. The
 * names come from typeof(...).Name, so they must match the registrations made in CustoModulo.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Custos.Views;
using Otus.Modulo.Custos.Views.FichaViewDetalhes;

namespace Otus.Modulo.Custos.ViewModels
{
    public class CustoListaViewModel : ListaReferencia<CustoDto, CustoViewModel, ICustoModuleService, Custo>
    {
        public CustoListaViewModel(IWService service, ISessao sessao, IEntityAtivos<CustoDto, ICustoModuleService> ativos, IEntityInativos<CustoDto, ICustoModuleService> inativos) : base(sessao, typeof(CustoFichaAdicionarView).Name, typeof(CustoFichaAtualizarView).Name, service, ativos, inativos)
        {
        }
    }
}
