/*
 * Maps a PISOutr group, copying both the percentage fields (pPIS, vBC) and the quantity fields
 * (qBCProd, and vAliqProd into ValorUnidade). Either pair may be non-zero.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class PisOutrProjection
    {
        public static PisCofinsDto ProjectedAsDto(this PISOutr pis)
        {
            return new PisCofinsDto
            {
                Percentual = pis.pPIS,
                Valor = pis.vPIS,
                ValorBaseCalculo = pis.vBC,
                CST = pis.CST,
                QuantidadeBaseCalculo = pis.qBCProd,
                ValorUnidade = pis.vAliqProd
            };
        }
    }
}
