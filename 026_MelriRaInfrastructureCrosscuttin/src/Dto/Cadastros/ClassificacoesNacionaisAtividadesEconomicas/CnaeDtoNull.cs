namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.ClassificacoesNacionaisAtividadesEconomicas
{
    /// <summary>
    /// No CNAE.
    /// </summary>
    public class CnaeDtoNull : CnaeDto
    {
    }
}
