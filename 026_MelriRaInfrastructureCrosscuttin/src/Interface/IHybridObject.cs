namespace MelriRa.Infrastructure.Crosscutting.Interface
{
    public interface IHybridObject
    {
        bool Editavel { get; }
    }
}
