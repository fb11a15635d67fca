namespace MelriRa.Infrastructure.Crosscutting.Interface
{
    public interface ICor
    {
        string Codigo { get; }
    }
}
