/*
 * Groups the Z records of the file of sales identified by CPF or CNPJ, for one document and
 * period. Z1, Z2 and Z3 are passed in, and Z9 is built from Z2's CNPJ and state registration. Z4
 * entries are appended in batches, and each batch adds its size to Z9's count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class PafEcfArquivoVendaIdentificadaPeloCpfCnpj : PafEcfDefault
    {
        private readonly string _documento;
        private readonly DateTime _datainicial;
        private readonly DateTime _dataFinal;

        public PafEcfArquivoVendaIdentificadaPeloCpfCnpj(RegistroZ1 registroZ1, RegistroZ2 registroZ2, 
            RegistroZ3 registroZ3, string documento, DateTime datainicial, DateTime dataFinal)
        {
            _documento = documento;
            _datainicial = datainicial;
            _dataFinal = dataFinal;
            RegistroZ1 = registroZ1;
            RegistroZ2 = registroZ2;
            RegistroZ3 = registroZ3; 
            RegistroZ4 = new List<RegistroZ4>(); 
            RegistroZ9 = new RegistroZ9(registroZ2.CNPJ, registroZ2.InscricaoEstadual);
        }

        /// <summary>
        /// Only the year and month of each date are used. A period from month 3 to month 4 of one
        /// year gives year_03_year_04_, followed by the result of ApenasNumeros on the document.
        /// </summary>
        public override string Nome => $"{_datainicial:yyyy_MM_}{_dataFinal:yyyy_MM_}{_documento.ApenasNumeros()}VendaIdentificadaPeloCpfCnpj.txt";
        public RegistroZ1 RegistroZ1 { get; } 
        public RegistroZ2 RegistroZ2 { get; }
        public RegistroZ3 RegistroZ3 { get; private set; }
        public List<RegistroZ4> RegistroZ4 { get; } 
        public RegistroZ9 RegistroZ9 { get; }

        public void AdicionarRegistrosZ4(IEnumerable<RegistroZ4> registrosZ4)
        {
            // Sorting by TotalizacaoMensal applies within this batch only; entries from earlier
            // batches keep their place.
            this.RegistroZ4.AddRange(registrosZ4.OrderBy(n => n.TotalizacaoMensal).ToList());
            this.RegistroZ9.TotalDeRegistro += registrosZ4.Count();
        }
    }
}
