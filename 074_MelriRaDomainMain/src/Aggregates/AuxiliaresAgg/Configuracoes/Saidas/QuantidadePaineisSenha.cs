/*
 * Integer setting derived from Inteiro holding how many ticket-calling panels the establishment
 * has.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class QuantidadePaineisSenha : Inteiro
    {
        public QuantidadePaineisSenha(int valor) : base(valor, "Informe a quantidade de painéis de senha do estabelecimento")
        {
        }
        /// <summary>
        /// Starts the count at 0 when no value is given.
        /// </summary>
        public QuantidadePaineisSenha() : base(0, "Informe a quantidade de painéis de senha do estabelecimento")
        {
        }
    }
}
