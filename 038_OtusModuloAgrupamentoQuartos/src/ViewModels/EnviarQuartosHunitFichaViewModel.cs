/*
 * Form for the HUNIT synchronization screen over a set of AgrupamentoQuartoDto records; close
 * confirmation is turned off at construction and again whenever a parameter comes back, and
 * GravarCommand only closes the view.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System.Collections.Generic;
using System.Windows.Input;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class EnviarQuartosHunitFichaViewModel : FichaBase<IEnumerable<AgrupamentoQuartoDto>, EnviarQuartosHunitViewModel>
    {
        public EnviarQuartosHunitFichaViewModel() : base("Sincronização HUNIT")
        {            
            this.DisableConfirmOnClose();

            this.ParametroRetornado += this.OnParametroRetornado;

            GravarCommand = new DelegateCommand(Gravar);
        }

        private void OnParametroRetornado(object sender, NavigationContext navigationContext)
        {
            this.DisableConfirmOnClose();
        }

        private void Gravar()
        {     
            FecharView();
        }

        public ICommand GravarCommand { get; set; }

        public override void Dispose()
        {
            // Detaches the handler added in the constructor so the event no longer references this
            // instance.
            this.ParametroRetornado -= this.OnParametroRetornado;
            base.Dispose();
        }
    }
    
}
