namespace MelriRa.Infrastructure.Crosscutting.Boleto.Arquivo
{
    /// <summary>
    /// One slip in a CNAB 240 return: its segment T and the segment U that follows it.
    /// </summary>
    public class DetalheRetornoCNAB240
    {
        public SegmentoT SegmentoT { get; set; }
        public SegmentoU SegmentoU { get; set; }
    }
}
