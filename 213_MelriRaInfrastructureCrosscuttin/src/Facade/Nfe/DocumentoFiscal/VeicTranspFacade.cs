/*
 * Builds a VeicTransp from UF, RNTC and plate once in the constructor, cleaning each string, and
 * returns it through Obter.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class VeicTranspFacade : IVeicTranspFacade
    {
        private readonly VeicTransp _veicTransp;

        public VeicTranspFacade(string uf, string rntc, string placa)
        {
            _veicTransp = new VeicTransp
            {
                UF = uf.LimparEspacos(),
                RNTC = rntc.LimparEspacos()
                           .IsEmptyUseNull(),
                placa = placa.RemoverPontoBarraHifen()
                             .LimparEspacos()
                             .IsEmptyUseNull()
            };
        }

        public TVeicTransp Obter<TVeicTransp>() where TVeicTransp : class
        {
            return _veicTransp as TVeicTransp;
        }
    }
}
