/*
 * Converts the vehicle, machine and equipment data of outbound movements between its domain object
 * and its DTO, in both directions. A null domain object becomes a
 * DadosVeiculoMaquinaEquipamentoDtoNull placeholder rather than null, and Morfar turns that
 * placeholder back into null. A missing value therefore survives a round trip as domain null, then
 * placeholder DTO, then domain null again.
 */
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class DadosVeiculoMaquinaEquipamentoProjection
    {
        public static DadosVeiculoMaquinaEquipamentoDto ProjectedAsDto(this DadosVeiculoMaquinaEquipamento dadosVeiculoMaquinaEquipamento)
        {
            if (!dadosVeiculoMaquinaEquipamento.IsNull())
            {
                // String fields are normalised with ToStringEmptyWhenNull, while Horimetro and
                // Quilometragem are copied as they are.
                return new DadosVeiculoMaquinaEquipamentoDto
                {
                    RazaoSocial = dadosVeiculoMaquinaEquipamento.RazaoSocial.ToStringEmptyWhenNull(),
                    InscricaoEstadual = dadosVeiculoMaquinaEquipamento.InscricaoEstadual.ToStringEmptyWhenNull(),
                    Cnpj = dadosVeiculoMaquinaEquipamento.Cnpj.ToStringEmptyWhenNull(),
                    Cpf = dadosVeiculoMaquinaEquipamento.Cpf.ToStringEmptyWhenNull(),
                    Placa = dadosVeiculoMaquinaEquipamento.Placa.ToStringEmptyWhenNull(),
                    Horimetro = dadosVeiculoMaquinaEquipamento.Horimetro,
                    Quilometragem = dadosVeiculoMaquinaEquipamento.Quilometragem,
                    UnidadeConsumidora = dadosVeiculoMaquinaEquipamento.UnidadeConsumidora.ToStringEmptyWhenNull(),
                    Observacao = dadosVeiculoMaquinaEquipamento.Observacao.ToStringEmptyWhenNull()
                };
            }

            // The result of this projection is never a null reference; the placeholder type marks
            // the absence instead.
            return new DadosVeiculoMaquinaEquipamentoDtoNull();
        }

        public static DadosVeiculoMaquinaEquipamento Morfar(this DadosVeiculoMaquinaEquipamentoDto dto)
        {
            // The placeholder is recognised by its runtime type, not by its contents. Any other
            // DTO, even one whose fields are all empty, is rebuilt through the factory: each Setar
            // call feeds one field before Criar produces the entity.
            return !dto.Is<DadosVeiculoMaquinaEquipamentoDtoNull>() ?
                DadosVeiculoMaquinaEquipamentoFactory.Init()
                .SetarRazaoSocial(dto.RazaoSocial)
                .SetarCnpj(dto.Cnpj)
                .SetarCpf(dto.Cpf)
                .SetarHorimetro(dto.Horimetro)
                .SetarInscricaoEstadual(dto.InscricaoEstadual)
                .SetarPlaca(dto.Placa)
                .SetarQuilometragem(dto.Quilometragem)
                .SetarUnidadeConsumidora(dto.UnidadeConsumidora)
                .SetarObservacao(dto.Observacao)
                .Criar() : null;
        }
    }
}
