namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria
{
    /// <summary>
    /// A foreign origin: goods imported directly or bought in the country after import.
    /// </summary>
    public interface IOrigemEstrangeira
    {
    }
}
