/*
 * Panel that shows the options form with the activation, association and blocking tabs. Its load
 * and unload hooks do nothing.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Other.SatService.Modulo.Sat.Interfaces;

namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis
{

    public class PainelOpcao : BindableBase, IPainelSat
    {

        public PainelOpcao(OpcaoFormulario opcaoFormulario)
        {
            Formulario = opcaoFormulario;
        }

        public IFormulario Formulario { get; set; }

        public void Load()
        {
        }

        public void Unload()
        {
        }

    }

}
