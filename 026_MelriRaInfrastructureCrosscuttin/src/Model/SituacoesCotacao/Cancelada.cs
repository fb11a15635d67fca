/*
 * Defines the cancelled quotation situation, code 5, shown in red; ICotacaoConcluida marks it as
 * ended.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao
{
    /// <summary>
    /// A cancelled quotation.
    /// </summary>
    public class Cancelada : SituacaoCotacao, ICotacaoConcluida
    {
        public Cancelada() : base(5, "Cancelada", "#FF0000", "Cancelar")
        {
        }
    }
}
