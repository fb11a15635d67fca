/*
 * Sets up the federal taxations module by passing ModuloBase the Prism region manager, the
 * module's region constant, the type name of TributacaoFederalListaView and a new ResolucaoBase.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Constant;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.TributacoesFederais.Views;
using Prism.Regions;

namespace Otus.Modulo.TributacoesFederais.ViewModels
{
    public class TributacoesFederaisViewModel : ModuloBase
    {
        public TributacoesFederaisViewModel(IRegionManager regionManager)
            :base(regionManager, Regioes.ModuloTributacoesFederais, typeof(TributacaoFederalListaView).Name, new ResolucaoBase())
        {
        }
    }
}
