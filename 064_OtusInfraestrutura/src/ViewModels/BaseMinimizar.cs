/*
 * Base view model that lets a view go back to the initial screen or switch between a windowed and
 * a full layout. The constructor builds both commands and subscribes to ParametroInformado. That
 * handler takes the layout object from the "Resolucao" navigation parameter. Maximizar then flips
 * that object's fields, and FecharView resets it before closing. Dispose removes the handler.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class BaseMinimizar: NavigationBase
    {
        protected BaseMinimizar():base("")
        {
            MinimizarCommand = new DelegateCommand(Minimizar);
            MaximizarCommand = new DelegateCommand(Maximizar);

            ParametroInformado += OnParametroInformado;
        }

        protected void Maximizar()
        {
            // Each field toggles between two fixed states, so a second call restores the first,
            // e.g. Largura "auto" becomes "902" and then "auto" again. Margem becomes 10 only when
            // its top is 0; otherwise it is left as it is.
            Resolucao.ToDo<ResolucaoBase>(resolucao =>
            {
                resolucao.PosicaoZ = resolucao.PosicaoZ == 11 ? 1 : 11;
                resolucao.Largura = resolucao.Largura == "auto" ? "902" : "auto";
                resolucao.Altura = resolucao.Altura == "auto" ? "616" : "auto";
                resolucao.Linha = resolucao.Linha == 0 ? 1 : 0;
                resolucao.Coluna = resolucao.Coluna == 0 ? 1 : 0;
                resolucao.LinhaSpan = resolucao.LinhaSpan == 3 ? 0 : 3;
                resolucao.ColunaSpan = resolucao.ColunaSpan == 3 ? 0 : 3;
                resolucao.Margem = resolucao.Margem.Top.ToInt() == 0 ? new System.Windows.Thickness(10) : resolucao.Margem;
            });
        }

        void Minimizar()
        {
            // Navigates the work region to IniciaisView and passes this view's current Parameters
            // along; the result callback ignores the outcome.
            NavigationService.Region.RegionManager.Regions[Regioes.TrabalhoRegion].RequestNavigate("IniciaisView", result => { }, Parameters);
        }

        public ICommand MinimizarCommand { get; set; }
        public ICommand MaximizarCommand { get; set; }

        public override void FecharView()
        {
            Resolucao?.Reset();
            base.FecharView();
        }

        protected virtual void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            Resolucao = navigationParameters["Resolucao"] as ResolucaoBase;
        }

        public override void Dispose()
        {
            ParametroInformado -= OnParametroInformado;
            base.Dispose();
        }
    }
}
