namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// How the service tax (ISS) applies to a service invoice; the number is written to the file.
    /// </summary>
    public enum TipoTributacaoIss
    {
        TributavelDentroMunicipio = 1,
        TributavelForaMunicipio = 2,
        IsencaoIss = 3,
        Imune = 4,
        RetidoFontePagador = 5,
        TributadaPrestadoFora = 6,
        MicroServico = 7,
        NaoTributavel = 8,
        NaoIncidencia = 9,
        ServicoPrestado = 10
    }
}
