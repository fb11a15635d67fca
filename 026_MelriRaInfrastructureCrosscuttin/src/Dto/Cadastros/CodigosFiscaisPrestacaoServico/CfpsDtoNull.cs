namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosFiscaisPrestacaoServico
{
    /// <summary>
    /// No CFPS.
    /// </summary>
    public class CfpsDtoNull : CfpsDto
    {
    }
}
