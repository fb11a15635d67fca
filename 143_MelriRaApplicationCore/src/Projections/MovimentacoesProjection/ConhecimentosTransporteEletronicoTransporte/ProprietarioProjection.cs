/*
 * Converts a vehicle owner (Proprietario) to ProprietarioVeiculoDto and back, delegating the
 * nested Veiculo to VeiculoProjection in both directions. A missing owner is represented by a
 * ProprietarioVeiculoDtoNull instance rather than by null. Morfar recognises that type and returns
 * null, so an absent owner round-trips to null. The DTO's InscricaoEstadual field corresponds to
 * the entity's Ie.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class ProprietarioProjection
    {
        public static ProprietarioVeiculoDto ProjectedAsDto(this Proprietario proprietario)
        {
            if (!proprietario.IsNull())
            {
                return new ProprietarioVeiculoDto()
                {
                    CpfCnpj = proprietario.CpfCnpj.ToStringEmptyWhenNull(),
                    TermoAutorizacaoFretamento = proprietario.TermoAutorizacaoFretamento.ToStringEmptyWhenNull(),
                    NumeroRegistroEstadual = proprietario.NumeroRegistroEstadual.ToStringEmptyWhenNull(),
                    Nome = proprietario.Nome.ToStringEmptyWhenNull(),
                    InscricaoEstadual = proprietario.Ie.ToStringEmptyWhenNull(),
                    Uf = proprietario.Uf.ToStringEmptyWhenNull(),
                    TipoProprietario = proprietario.Tipo,
                    Veiculo = VeiculoProjection.ProjectedAsDto(proprietario.Veiculo)
                };
            }

            // The returned object is never null here; its subtype, not its field values, is what
            // marks the owner as absent.
            return new ProprietarioVeiculoDtoNull();
        }

        public static Proprietario Morfar(this ProprietarioVeiculoDto dto)
        {
            // The check is by type rather than by content, so a plain ProprietarioVeiculoDto with
            // empty fields is still built into an entity.
            if (!dto.Is<ProprietarioVeiculoDtoNull>())
            {
                return Proprietario
                    .Criar()
                    .ComCpfCnpj(dto.CpfCnpj)
                    .ComTermoAutorizacaoFretamento(dto.TermoAutorizacaoFretamento.IsEmptyUseNull())
                    .ComNumeroRegistroEstadual(dto.NumeroRegistroEstadual.IsEmptyUseNull())
                    .ComNome(dto.Nome)
                    .ComIe(dto.InscricaoEstadual)
                    .ComUf(dto.Uf)
                    .ComTipo(dto.TipoProprietario)
                    .ComVeiculo(VeiculoProjection.Morfar(dto.Veiculo))
                    .Build();
            }

            return null;
        }
    }
}
