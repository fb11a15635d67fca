/*
 * Contract exposing a code, a description and an integer value, plus Criar, which returns another
 * IConstituidor.
 */
namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IConstituidor
    {
        int Codigo { get; }
        string Descricao { get; }
        int Valor { get; }
        IConstituidor Criar();
    }
}
