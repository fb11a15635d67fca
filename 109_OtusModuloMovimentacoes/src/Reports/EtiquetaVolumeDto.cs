/*
 * Mutable carrier for one volume label: number, issue date, customer, address, issuer, carrier and
 * volume counts; nothing ties Volume to TotalVolumes or to the NumeracaoVolume text.
 */
using System;

namespace Otus.Modulo.Movimentacoes.Reports
{
    public class EtiquetaVolumeDto
    {
        public long Numero { get; set; }
        public DateTime DataEmissao { get; set; }
        public string Cliente { get; set; }
        public string Endereco { get; set; }
        public string Emitente { get; set; }
        public string Transportadora { get; set; }
        public int TotalVolumes { get; set; }
        public int Volume { get; set; }
        public string NumeracaoVolume { get; set; }
    }
}
