namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS
{
    /// <summary>
    /// No revenue nature.
    /// </summary>
    public class NaturezaReceitaDtoNull : NaturezaReceitaDto
    {
    }
}
