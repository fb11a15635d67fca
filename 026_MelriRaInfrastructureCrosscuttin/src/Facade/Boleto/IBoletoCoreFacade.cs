namespace MelriRa.Infrastructure.Crosscutting.Facade.Boleto
{
    /// <summary>
    /// A bank-slip facade that hands out the object it built, as the type the caller asks for;
    /// null when it holds no such object.
    /// </summary>
    public interface IBoletoCoreFacade
    {
        T Obter<T>() where T : class;
    }
}
