/*
 * Converts vehicle owners between domain Proprietario and ProprietarioVeiculoDto. Toward the DTO
 * every text field passes through ToStringEmptyWhenNull, and a null owner yields a
 * ProprietarioVeiculoDtoNull instance instead of null. Toward the domain, a null DTO yields null.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class ProprietarioVeiculoProjection
    {
        public static ProprietarioVeiculoDto ProjectedAsDto(this Proprietario proprietario)
        {
            if (!proprietario.IsNull())
            {
                return new ProprietarioVeiculoDto
                {
                    Documento = proprietario.Documento.ToStringEmptyWhenNull(),
                    Nome = proprietario.Nome.ToStringEmptyWhenNull(),
                    Rntrc = proprietario.Rntrc.ToStringEmptyWhenNull(),
                    Ie = proprietario.Ie.ToStringEmptyWhenNull(),
                    Tipo = proprietario.Tipo,
                    Uf = proprietario.Uf.ToStringEmptyWhenNull()
                };
            }
            // Callers get a ProprietarioVeiculoDtoNull object rather than null.
            // ReboqueProjection.ProjectedAsDto reaches this path whenever a trailer's Proprietario
            // is null, so its ProprietarioVeiculo property is never left null by that case.
            return new ProprietarioVeiculoDtoNull();
        }

        public static Proprietario Morfar(this ProprietarioVeiculoDto dto)
        {
            if (!dto.IsNull())
            {
                return Proprietario.Criar()
                    .ComDocumento(dto.Documento)
                    .ComNome(dto.Nome)
                    .ComRntrc(dto.Rntrc)
                    .ComIe(dto.Ie)
                    .ComUf(dto.Uf)
                    .ComTipo(dto.Tipo);
            }
            return null;
        }
    }
}
