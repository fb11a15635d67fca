/*
 * Holds an integer limit setting via Tipos.Inteiro; its label says 0 means no limit.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NumeroMaximoMesasContasCliente : Tipos.Inteiro
    {
        /// <summary>
        /// Any int is handed to the base unchanged, including 0 and negatives.
        /// </summary>
        public NumeroMaximoMesasContasCliente(int valor) : base(valor, "Informe o número máximo de mesas/contas cliente do restaurante (0 = sem limite)") { }
        public NumeroMaximoMesasContasCliente() : base() { }
    }
}
