namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TipoCombustivel
{
    /// <summary>
    /// No fuel kind.
    /// </summary>
    public class TipoCombustivelDtoNull : TipoCombustivelDto
    {
    }
}
