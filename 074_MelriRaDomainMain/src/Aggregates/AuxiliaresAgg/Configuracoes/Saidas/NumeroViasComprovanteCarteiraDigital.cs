/*
 * Integer setting for how many copies of the digital wallet receipt to print.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NumeroViasComprovanteCarteiraDigital : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Inteiro
    {
        public NumeroViasComprovanteCarteiraDigital(int valor) : base(valor, "Número de vias à imprimir do comprovante da carteira digital")
        {
        }

        public NumeroViasComprovanteCarteiraDigital()
        {
            // Parameterless instances default to one copy; this class applies no range check to
            // the value given to the int constructor.
            this.Valor = 1;
        }
    }
}
