/*
 * Integer setting for the number of PBM receipt copies to print, defaulting to 1 when created
 * without arguments.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NumeroViasComprovantePbm : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Inteiro
    {
        public NumeroViasComprovantePbm(int valor): base(valor, "Número de vias à imprimir do comprovante PBM")
        {
        }

        public NumeroViasComprovantePbm()
        {
            this.Valor = 1;
        }
    }
}
