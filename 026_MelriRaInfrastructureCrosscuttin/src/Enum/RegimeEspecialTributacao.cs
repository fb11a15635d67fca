namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Special tax regime of the service provider; Nenhum is the default, which a Simples Nacional provider always gets.
    /// </summary>
    public enum RegimeEspecialTributacao
    {
        Nenhum = 0,
        SociedadeProfissionais = 1,
        Cooperativa = 2,
        Autonomos = 3,
        MicroempresarioPequenoPorte = 4,
        MicroempresarioPequenoPorteMEI = 5,
        SimplifiedTaxationScheme = 6,
        None = Nenhum
    }
}
