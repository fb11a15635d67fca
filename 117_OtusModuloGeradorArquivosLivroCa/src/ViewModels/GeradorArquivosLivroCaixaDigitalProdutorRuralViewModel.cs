/*
 * Entry view model for the module. Through the base class, it binds the module's own region to the
 * ficha view by type name, so opening the module shows the generation form.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GeradorArquivosLivroCaixaDigitalProdutorRural.Views;
using Prism.Commands;
using Prism.Regions;

namespace Otus.Modulo.GeradorArquivosLivroCaixaDigitalProdutorRural.ViewModels {
    public class GeradorArquivosLivroCaixaDigitalProdutorRuralViewModel : ModuloBase {
        
        public GeradorArquivosLivroCaixaDigitalProdutorRuralViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloGeradorArquivoLivroCaixaDigitalProdutorRuralRegion, typeof(GeradorArquivoLivroCaixaDigitalProdutorRuralFichaView).Name, new ResolucaoBase()) { }
    }
}
