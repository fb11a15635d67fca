/*
 * Custom parameter holding a reference string, set at construction; only subclasses can reassign
 * it.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public class ParametroReferencia : IParametroPersonalizado
    {
        public ParametroReferencia(string referencia)
        {
            Referencia = referencia;
        }

        public string Referencia { get; protected set; }
    }
}
