namespace MelriRa.Infrastructure.Crosscutting.Boleto.Arquivo
{
    /// <summary>
    /// Kind of a line read from a CNAB 240 return file, by its record type and segment.
    /// </summary>
    public enum EnumTipodeLinhaLida
    {
        HeaderDeArquivo = 1,
        HeaderDeLote = 2,
        DetalheSegmentoT = 3,
        DetalheSegmentoU = 4,
        TraillerDeLote = 5,
        TraillerDeArquivo = 6
    }
}
