/*
 * Contract exposing a read-only Editavel flag that says whether the object may be edited.
 */
namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IHybridObject
    {
        bool Editavel { get; }
    }
}
