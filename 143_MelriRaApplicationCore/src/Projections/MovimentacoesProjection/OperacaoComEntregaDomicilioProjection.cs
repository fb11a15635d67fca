/*
 * Converts a home-delivery operation (delivery person's CPF, name and address) between
 * OperacaoComEntregaDomicilio and its DTO. Null maps to the OperacaoComEntregaDomicilioDtoNull
 * null object and back, and the address is delegated to EnderecoProjection in both directions.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class OperacaoComEntregaDomicilioProjection
    {
        public static OperacaoComEntregaDomicilioDto ProjectedAsDto(this OperacaoComEntregaDomicilio obj)
        {
            if (obj is null)
                return new OperacaoComEntregaDomicilioDtoNull();
            // The entity's Cpf property feeds CpfEntregador; null strings become empty ones.
            return new OperacaoComEntregaDomicilioDto()
            {
                CpfEntregador = HelperString.ToStringEmptyWhenNull(obj.Cpf),
                NomeEntregador = HelperString.ToStringEmptyWhenNull(obj.NomeEntregador),
                Endereco = EnderecoProjection.ProjectedAsDto(obj.Endereco),
            };
        }

        public static OperacaoComEntregaDomicilio Morfar(this OperacaoComEntregaDomicilioDto dto)
        {
            if (dto.Is<OperacaoComEntregaDomicilioDtoNull>())
                return null;

            // Reversing the projection, the CPF passes through RemoveCaracteresAlfanumerico and an
            // empty name becomes null via IsEmptyUseNull before the entity is built.
            return OperacaoComEntregaDomicilio.Criar()
                .ComCpfEntregador(dto.CpfEntregador.RemoveCaracteresAlfanumerico())
                .ComNomeEntregador(dto.NomeEntregador.IsEmptyUseNull())
                .ComEndereco(dto.Endereco.Morfar());
        }
    }
}
