/*
 * Fixed purchase nature, code 10, typed as INaturezaOperacaoCompra rather than as an entry or exit
 * nature.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// The fixed nature 10: Compra.
    /// </summary>
    public class Compra : NaturezaOperacaoPredefinida, INaturezaOperacaoCompra
    {
        public Compra() : base(10, "Compra", TipoBaseNaturezaOperacao.Compra)
        {
        }
    }
}
