/*
 * Module entry for fiscal value adjustments. It hands ModuloBase the region manager, the module's
 * region constant, the name of the list view to show there and a new ResolucaoBase, and adds no
 * behaviour of its own.
 */
using System.Linq.Expressions;
using Prism.Regions;
using Otus.Modulo.ProdutosServicos.Services;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AjustesEInformacoesValoresProvenientesDocumentoFiscal
{
    public class AjustesEInformacoesValoresProvenientesDocumentoFiscalViewModel : ModuloBase
    {
        public AjustesEInformacoesValoresProvenientesDocumentoFiscalViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloAjusteEInformacaoValorProvenienteDocumentoFiscalRegion, "AjusteEInformacaoValorProvenienteDocumentoFiscalListaView", new ResolucaoBase())
        {
        }
    }
}
