/*
 * Contract for an add-on attached to a bill item, with a read-only text form.
 */
namespace MelriRa.Infrastructure.Crosscutting.Report.Interfaces
{
    public interface IImpressoMesaContaClienteItemAdicional
    {
        string Descricao { get; set; }
        decimal Quantidade { get; set; }
        decimal Total { get; set; }
        string ToText { get; }
    }
}
