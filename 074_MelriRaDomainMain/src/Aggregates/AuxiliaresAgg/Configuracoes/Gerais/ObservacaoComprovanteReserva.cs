/*
 * Holds one text setting on the Texto base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class ObservacaoComprovanteReserva : Texto
    {
        /// <summary>
        /// The base receives the value together with fixed text naming the default note for
        /// reservation receipts.
        /// </summary>
        public ObservacaoComprovanteReserva(string valor)
            : base(valor, "Observação padrão para comprovante de reserva")
        {
        }

        public ObservacaoComprovanteReserva()
            : base()
        {
        }
    }
}
