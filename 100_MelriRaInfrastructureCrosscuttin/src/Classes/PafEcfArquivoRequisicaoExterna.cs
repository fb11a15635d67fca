/*
 * Groups the W records of the registered external requests file for a date range. W1, W2 and W3
 * are passed in, and W5 is built from W2's CNPJ and state registration. W4 entries arrive in
 * batches, and each batch also raises W5's record count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class PafEcfArquivoRequisicaoExterna : PafEcfDefault
    {
        private readonly DateTime _datainicial;
        private readonly DateTime _dataFinal;

        public PafEcfArquivoRequisicaoExterna(DateTime datainicial, DateTime dataFinal, 
            RegistroW1 registroW1, RegistroW2 registroW2, RegistroW3 registroW3)
        {
            _datainicial = datainicial;
            _dataFinal = dataFinal; 
            RegistroW1 = registroW1;
            RegistroW2 = registroW2;
            RegistroW3 = registroW3;
            RegistroW5 = new RegistroW5(registroW2.CNPJ, registroW2.InscricaoEstadual);
        }
        /// <summary>
        /// Both dates use dd_MM_yyyy_, so a start on day 5 of month 1 makes the name begin 05_01_,
        /// then the year and an underscore.
        /// </summary>
        public override string Nome => $"{_datainicial:dd_MM_yyyy_}{_dataFinal:dd_MM_yyyy_}RequisicoesExternasRegistradas.txt";
        public RegistroW1 RegistroW1 { get; }  
        public RegistroW2 RegistroW2 { get; } 
        public RegistroW3 RegistroW3 { get; }  
        public RegistroW5 RegistroW5 { get;  }  
        public List<RegistroW4> RegistroW4 { get; } = new List<RegistroW4>();
         
        public void AdicionarRegistrosW4(IEnumerable<RegistroW4> registrosW4)
        {
            // Each batch is sorted by CRE on its own, and entries from earlier calls stay ahead of
            // it.
            this.RegistroW4.AddRange(registrosW4.OrderBy(n => n.CRE).ToList());
            this.RegistroW5.TotalDeRegistro += registrosW4.Count();
        }
    }
}
