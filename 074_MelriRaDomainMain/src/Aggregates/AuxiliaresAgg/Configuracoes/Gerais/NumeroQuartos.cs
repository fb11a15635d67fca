/*
 * Holds an integer setting on the Inteiro base, labelled as a prompt for the number of rooms.
 */
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class NumeroQuartos : Tipos.Inteiro
    {
        public NumeroQuartos(int valor) : base(valor, "Informe o número de quartos") { }

        public NumeroQuartos() { }
    }
}
