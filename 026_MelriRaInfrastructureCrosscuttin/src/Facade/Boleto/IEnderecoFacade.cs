namespace MelriRa.Infrastructure.Crosscutting.Facade.Boleto
{
    /// <summary>
    /// An address of a bank slip (payer's or payee's), built by its facade.
    /// </summary>
    public interface IEnderecoFacade
    {
    }
}
