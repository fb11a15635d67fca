/*
 * Maps a PISQtde group to PisCofinsDto with amount, CST, quantity base and per-unit value in
 * ValorUnidade. Percentual and ValorBaseCalculo stay zero.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class PisQtdeProjection
    {
        public static PisCofinsDto ProjectedAsDto(this PISQtde pis)
        {
            return new PisCofinsDto
            {
                Valor = pis.vPIS,
                CST = pis.CST,
                QuantidadeBaseCalculo = pis.qBCProd,
                ValorUnidade = pis.vAliqProd
            };
        }
    }
}
