/*
 * Custom parameter holding text that cannot change after construction.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public class ParametroTexto : IParametroPersonalizado
    {
        public ParametroTexto(string texto)
        {
            Texto = texto;
        }

        public string Texto { get; }
    }
}
