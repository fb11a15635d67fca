/*
 * Contract pairing an integer identifier with a text description.
 */
namespace MelriRa.Infrastructure.Crosscutting.Report.Models
{
    public interface IMovimentacaoObservacao
    {
        int Id { get; set; }
        string Descricao { get; set; }
    }
}
