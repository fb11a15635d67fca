using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades
{
    /// <summary>
    /// A group of the IMendes tax grid as the service returns it: the products it covers and their
    /// tax data.
    /// </summary>
    public class Grupo
    {
        public int codigo { get; set; }
        public string descricao { get; set; }
        public string ncm { get; set; }
        public string cest { get; set; }
        public string lista { get; set; }
        public string tipo { get; set; }
        public string codAnp { get; set; }
        public string passivelPMC { get; set; }
        public decimal impostoImportacao { get; set; }
        public IList<string> prodEan { get; set; } = new List<string>();
        public IList<string> prodCodImendes { get; set; } = new List<string>();
        public IList<string> prodCodInterno { get; set; } = new List<string>();
    }
}
