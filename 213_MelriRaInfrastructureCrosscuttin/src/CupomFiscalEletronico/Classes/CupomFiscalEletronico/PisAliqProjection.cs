/*
 * Maps a PISAliq group to PisCofinsDto with rate, amount, base and CST. QuantidadeBaseCalculo and
 * ValorUnidade stay zero.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class PisAliqProjection
    {
        public static PisCofinsDto ProjectedAsDto(this PISAliq pis)
        {
            return new PisCofinsDto
            {
                Percentual = pis.pPIS,
                Valor = pis.vPIS,
                ValorBaseCalculo = pis.vBC,
                CST = pis.CST
            };
        }
    }
}
