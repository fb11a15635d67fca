/*
 * Custom parameter wrapping one decimal value; only the class or subclasses can change it.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public class ParametroNumerico : IParametroPersonalizado
    {
        public ParametroNumerico(decimal valor)
        {
            Valor = valor;
        }

        public decimal Valor { get; protected set; }
    }
}
