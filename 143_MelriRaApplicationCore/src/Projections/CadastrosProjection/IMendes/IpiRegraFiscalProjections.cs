/*
 * Maps the IPI part of an IMendes fiscal-rule group to an IpiRegraFiscalDto for the group
 * projection. The rate is copied as it is, while the enquadramento code, entry CST, exit CST and
 * ex field pass through ToStringEmptyWhenNull.
 */
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using IMendesClient = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.RegrasFiscais;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.IMendes
{
    public static class IpiRegraFiscalProjections
    {
        public static IpiRegraFiscalDto ProjectedAsDto(this IMendesClient.Ipi ipi)
        {
            return new IpiRegraFiscalDto
            {
                Percentual = ipi.aliqIPI,
                CodigoEnquadramento = ipi.codenq.ToStringEmptyWhenNull(),
                CstEntrada = ipi.cstEnt.ToStringEmptyWhenNull(),
                CstSaida = ipi.cstSai.ToStringEmptyWhenNull(),
                Ex = ipi.ex.ToStringEmptyWhenNull()
            };
        }
    }
}
