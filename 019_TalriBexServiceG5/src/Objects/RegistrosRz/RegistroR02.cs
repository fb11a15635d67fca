/*
 * Derives from RegistroR and holds one record identified by fabrication number, MfAdicional,
 * ModeloEcf and user number. It carries the Crz, Coo and Cro counters, the movement and emission
 * dates, gross sales, the final Gt, the Issqn discount parameter, the first and last Coo numbers,
 * and a sequence number.
 */
using TalriBex.ServiceG5.Objects.Cfops;
using System;
using TalriBex.ServiceG5.Objects.RegistrosRz;
using TalriBex.ServiceG5.Types;
using TalriBex.ServiceG5.Objects.Ecfs;

namespace TalriBex.ServiceG5.Objects.RegistrosRz
{
    public class RegistroR02 : RegistroR
    {
        public int Id { get; set; }

        public string NumeroFabricacao { get; set; }

        public string MfAdicional { get; set; }

        public string ModeloEcf { get; set; }

        public int NumeroUsuario { get; set; }

        public int Crz { get; set; }

        public int Coo { get; set; }

        public int Cro { get; set; }

        public DateTime DataMovimento { get; set; }

        public DateTime DataEmissao { get; set; }

        /// <summary>
        /// Emission date and time are kept in two separate DateTime fields, and nothing here
        /// combines them into one value.
        /// </summary>
        public DateTime HoraEmissao { get; set; }

        public decimal VendaBruta { get; set; }

        public decimal GtFinal { get; set; }

        public ParametroDoEcfParaIncidenciaDeDescontoDoISSQN ParametroIssqn { get; set; }

        public int NumeroCooInicial { get; set; }

        public int NumeroCooFinal { get; set; }

        public int NumeroSequencial { get; set; }
    }
}
