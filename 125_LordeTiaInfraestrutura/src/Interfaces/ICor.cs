/*
 * Gives the read-only Codigo string that IViewModelBase exposes through Cor.
 */
namespace LordeTia.Infraestrutura.Interfaces
{
    public interface ICor
    {
        string Codigo { get; }
    }
}
