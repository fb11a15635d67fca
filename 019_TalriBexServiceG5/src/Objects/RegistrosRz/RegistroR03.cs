/*
 * Derives from RegistroR and holds one accumulated value for a named TotalizadorParcial on a given
 * Data. It uses the same device-identifying fields and Crz as RegistroR02.
 */
using System;
using TalriBex.ServiceG5.Objects.RegistrosRz;

namespace TalriBex.ServiceG5.Objects.RegistrosRz
{
    public class RegistroR03 : RegistroR
    {
        public int Id { get; set; }

        public string NumeroFabricacao { get; set; }

        public string MfAdicional { get; set; }

        public string ModeloEcf { get; set; }

        public int NumeroUsuario { get; set; }

        public int Crz { get; set; }

        public string TotalizadorParcial { get; set; }

        public decimal ValorAcumulado { get; set; }

        public DateTime Data { get; set; }
    }
}
