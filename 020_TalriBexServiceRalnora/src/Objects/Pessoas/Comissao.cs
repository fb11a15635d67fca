/*
 * Derives a read-only commission setting from a seller or a technician, with the base fixed at
 * sale value minus tax in both cases.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.ServiceRalnora.Objects.Pessoas
{
    public class Comissao
    {
        public Comissao(Vendedor vendedor)
        {
            Codigo = vendedor.Id;
            // A positive ComissaoP selects OverPrice with that rate. Otherwise the Valor type
            // takes ComissaoV, so ComissaoP "0" with ComissaoV "3" gives Valor with 3.
            TipoComissao = vendedor.ComissaoP.ToDecimal() > 0 ? TipoComissao.OverPrice : TipoComissao.Valor;
            TipoBaseCalculoComissao = TipoBaseCalculoComissao.ValorVendaMenosImposto;
            Percentual = vendedor.ComissaoP.ToDecimal() > 0 ? vendedor.ComissaoP.ToDecimal() : vendedor.ComissaoV.ToDecimal();
        }

        public Comissao(SerTecnico tecnico)
        {
            // Codigo is never assigned here, so it stays 0 for technicians.
            TipoComissao = TipoComissao.Valor;
            TipoBaseCalculoComissao = TipoBaseCalculoComissao.ValorVendaMenosImposto;
            Percentual = tecnico.Comissao.ToDecimal();
        }


        public int Codigo { get; }
        public TipoComissao TipoComissao { get; }
        public TipoBaseCalculoComissao TipoBaseCalculoComissao { get; }
        public decimal Percentual { get; }
    }
}
