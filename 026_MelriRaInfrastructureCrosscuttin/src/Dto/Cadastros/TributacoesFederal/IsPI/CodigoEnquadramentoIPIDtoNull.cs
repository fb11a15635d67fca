namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI
{
    /// <summary>
    /// No framing code.
    /// </summary>
    public class CodigoEnquadramentoIPIDtoNull : CodigoEnquadramentoIPIDto
    {
    }
}
