/*
 * Maps the PIS/COFINS part of an IMendes fiscal-rule group to a PisCofinsRegraFiscalDto, and is
 * used by the group projection for grupo.piscofins. Both rates are copied as they are, and the
 * code and text fields pass through ToStringEmptyWhenNull.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using IMendesClient = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.RegrasFiscais;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes
{
    public static class PisCofinsRegraFiscalProjections
    {
        public static PisCofinsRegraFiscalDto ProjectedAsDto(this IMendesClient.PisCofins pisCofins)
        {
            return new PisCofinsRegraFiscalDto
            {
                CstEnt = pisCofins.cstEnt.ToStringEmptyWhenNull(),
                CstSai = pisCofins.cstSai.ToStringEmptyWhenNull(),
                DataFimVigencia = pisCofins.dtVigFin ?? DateTime.MinValue,
                DataInicioVigencia = pisCofins.dtVigIni ?? DateTime.MinValue,
                Nri = pisCofins.nri.ToStringEmptyWhenNull(),
                AmparoLegal = pisCofins.ampLegal.ToStringEmptyWhenNull(),
                PercentualCofins = pisCofins.aliqCOFINS,
                PercentualPis = pisCofins.aliqPIS,
            };
        }
    }
}
