/*
 * Pairs a property name with an arbitrary object so a command can receive both through its single
 * parameter.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Commands
{
    public class CustomParameter
    {
        public CustomParameter(string propriedade, object parametro)
        {
            Propriedade = propriedade;
            Parametro = parametro;
        }

        public string Propriedade { get; protected set; }

        public object Parametro { get; protected set; }
    }
}
