/*
 * Plain settable data object for a non-fiscal receipt entry: its id, index, description, counter
 * and amount.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfComprovanteNaoFiscal:IEcfComprovanteNaoFiscal
    {
       
        public int Id { get; set; }

        public string Indice { get; set; }

        public string Descricao { get; set; }

        public int Contador { get; set; }

        public decimal Valor { get; set; }

        /// <summary>
        /// Strings start empty and numbers start at zero, so a new instance has no null text
        /// fields.
        /// </summary>
        public EcfComprovanteNaoFiscal()
        {
            Id = 0;
            Indice = string.Empty;
            Descricao = string.Empty;
            Contador = 0;
            Valor = decimal.Zero;
        }
    }
}
