/*
 * Data record of one fill at the nozzle BicoId, with its decimal total and the initial and final
 * Encerrante readings.
 */
namespace TalriBex.ServiceG5.Objects.Postos
{
    public class Abastecimento
    {
        public int Id { get; set; }

        public int BicoId { get; set; }

        public decimal Total { get; set; }

        public decimal EncerranteInicial { get; set; }

        public decimal EncerranteFinal { get; set; }
    }
}
