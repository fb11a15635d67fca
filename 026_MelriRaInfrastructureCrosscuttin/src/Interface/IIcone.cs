namespace MelriRa.Infrastructure.Crosscutting.Interface
{
    public interface IIcone
    {
        string Data { get; }
    }
}
