/*
 * Pairs a type label with a decimal percentage; both are set by the constructor and stay writable
 * afterwards.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class Aliquota
    {
        public Aliquota(string tipo, decimal percentual)
        {
            Tipo = tipo;
            Percentual = percentual;
        }

        public string Tipo { get; set; }
        public decimal Percentual { get; set; }


    }
}
