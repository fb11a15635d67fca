/*
 * Message pairing the VendaOrgaoGovernamental flag with the decimal PercentualReducaoAliquota; the
 * constructor sets both and the public setters allow later changes.
 */
namespace Otus.Modulo.Movimentacoes.Events
{
    public class AlterouVendaGovernamentalEvent
    {
        public AlterouVendaGovernamentalEvent(bool vendaOrgaoGovernamental, decimal percentualReducaoAliquota)
        {
            VendaOrgaoGovernamental = vendaOrgaoGovernamental;
            PercentualReducaoAliquota = percentualReducaoAliquota;
        }

        public bool VendaOrgaoGovernamental { get; set; }
        public decimal PercentualReducaoAliquota { get; set; }
    }
}
