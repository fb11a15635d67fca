/*
 * Converts the vehicle, machine or equipment data sent with a mobile order into the domain value
 * object, built step by step through FluentFactory with DadosVeiculoMaquinaEquipamentoFactory and
 * finished by Criar. A null DTO yields null instead of an object, so callers must accept a missing
 * vehicle block.
 */
using MongoDB.Bson;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosMobile
{
    public static class DadosVeiculoMobileProjection
    {
        public static DadosVeiculoMaquinaEquipamento Morfar(this DadosVeiculoMobileDto dto)
        {
            // Each text field passes through IsEmptyUseNull before it reaches the factory, while
            // Horimetro and Quilometragem are cast explicitly to decimal, so the factory always
            // receives decimal readings.
            if (!dto.IsNull())
                return FluentFactory<DadosVeiculoMaquinaEquipamentoFactory>.Init()
                    .SetarCnpj(dto.Cnpj.IsEmptyUseNull())
                    .SetarCpf(dto.Cpf.IsEmptyUseNull())
                    .SetarHorimetro((decimal)dto.Horimetro)
                    .SetarInscricaoEstadual(dto.InscricaoEstadual.IsEmptyUseNull())
                    .SetarObservacao(dto.Observacao.IsEmptyUseNull())
                    .SetarPlaca(dto.Placa.IsEmptyUseNull())
                    .SetarQuilometragem((decimal)dto.Quilometragem)
                    .SetarRazaoSocial(dto.RazaoSocial.IsEmptyUseNull())
                    .SetarUnidadeConsumidora(dto.UnidadeConsumidora.IsEmptyUseNull())
                    .Criar();
            return null;
        }
    }
}
