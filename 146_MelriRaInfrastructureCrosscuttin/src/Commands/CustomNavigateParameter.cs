/*
 * Carries a property name together with an IFormulario as one command parameter; the constructor
 * fixes both, and only derived types can reassign them.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Commands
{
    public class CustomNavigateParameter
    {
        public CustomNavigateParameter(string propriedade, IFormulario formulario)
        {
            Propriedade = propriedade;
            Formulario = formulario;
        }

        public string Propriedade { get; protected set; }

        public IFormulario Formulario { get; protected set; }
    }
}
