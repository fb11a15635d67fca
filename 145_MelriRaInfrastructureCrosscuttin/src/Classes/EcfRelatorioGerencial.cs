using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfRelatorioGerencial : IEcfRelatorioGerencial
    {
        public int Id { get; set; }
        public string Indice { get; set; }
        public string Descricao { get; set; }
        public int Contador { get; set; }

        /// <summary>
        /// Whether the report's slot is shared with the detail tape's memory.
        /// </summary>
        public bool CompartilhadoMfd { get; set; }

        /// <summary>
        /// A new instance starts with zero numbers and empty rather than null strings, so callers
        /// can read Indice and Descricao without a null check.
        /// </summary>
        public EcfRelatorioGerencial()
        {
            Id = 0;
            Indice = string.Empty;
            Descricao = string.Empty;
            Contador = 0;
        }
    }
}
