/*
 * Holds the values of one W4 record: origin, counters, table or account number, total value, ECF
 * serial number and a denied flag.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    public class RegistroW4Dto
    {
        public string OrigemRE { get; set; } = string.Empty;
        public long CRE { get; set; }
        public long DAV { get; set; }
        public long NumeroMesaContaCliente { get; set; }
        public long CCF { get; set; }
        public decimal ValorTotalRE { get; set; }
        public string NumeroFabricacaoECF { get; set; } = string.Empty;
        public bool Denegado { get; set; }
    }
}
