namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesMunicipal
{
    /// <summary>
    /// No ISS situation.
    /// </summary>
    public class CSTISSDtoNull : CSTISSDto
    {
    }
}
