/*
 * Converts movement-object entities to DTOs and back, using null-object DTOs so that a missing
 * entity survives a round trip: ProjectedAsDto turns null into MovimentacaoObjetoDtoNull, and
 * Morfar turns that back into null. The inner Objeto and its custom fields are handled by
 * extensions from the imported CadastrosProjection namespaces, so this class maps only the
 * movement-level fields: defect, diagnosis and warranty. A second, flattened shape for business
 * management reads serial and vehicle details by casting Objeto to ObjetoSerial or ObjetoVeiculo.
 * The collection methods wrap the single-item ones in deferred LINQ Select calls, so each element
 * is mapped only when the result is enumerated.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Core.Projections.CadastrosProjection.Objetos;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class ObjetoMovimentacaoProjection
    {
        /// <summary>
        /// Copies the movement-level fields directly and passes Objeto and CamposPersonalizados to
        /// their own ProjectedAsDto extensions; the text fields go through ToStringEmptyWhenNull.
        /// </summary>
        public static MovimentacaoObjetoDto ProjectedAsDto(this ObjetoMovimentacao objetoMovimentacao)
        {
            if (!objetoMovimentacao.IsNull())
            {
                return new MovimentacaoObjetoDto
                {
                    Defeito = objetoMovimentacao.Defeito.ToStringEmptyWhenNull(),
                    Diagnostico = objetoMovimentacao.Diagnostico.ToStringEmptyWhenNull(),
                    DataGarantia = objetoMovimentacao.DataFinalGarantia,
                    PossuiGarantia = objetoMovimentacao.PossuiGarantia,
                    Objeto = objetoMovimentacao.Objeto.ProjectedAsDto(),
                    Personalizado = objetoMovimentacao.CamposPersonalizados.ProjectedAsDto()
                };
            }

            // Null input yields the null-object DTO rather than null; Morfar recognises that DTO
            // and turns it back into null.
            return new MovimentacaoObjetoDtoNull();
        }

        public static IEnumerable<MovimentacaoObjetoGestaoEmpresarialDto> ProjectedAsGestaoEmpresarialCollectionDto(this IEnumerable<ObjetoMovimentacao> objetosMovimentacao)
        {
            var objetos = objetosMovimentacao.ToListEmptyWhenNull();

            if (objetos.Any())
            {
                return objetos.Select(x => x.ProjectedAsGestaoEmpresarialDto());
            }
            else
            {
                return new List<MovimentacaoObjetoGestaoEmpresarialDto>();
            }
        }

        /// <summary>
        /// Flattens the object into one DTO. Each vehicle field casts Objeto with
        /// To&lt;ObjetoVeiculo&gt;() again. When that yields null, the ?. short-circuits the whole
        /// chain, including TipoCombustivel.Descricao, and ?? supplies an empty string, or 0 for
        /// AnoFabricacao. An ObjetoSerial item therefore gets its Serial but blank vehicle fields,
        /// and a vehicle gets a blank Serial.
        /// </summary>
        public static MovimentacaoObjetoGestaoEmpresarialDto ProjectedAsGestaoEmpresarialDto(this ObjetoMovimentacao objetoMovimentacao)
        {
            if (!objetoMovimentacao.IsNull())
            {
                return new MovimentacaoObjetoGestaoEmpresarialDto
                {
                    Descricao = objetoMovimentacao.Objeto.Descricao.ToStringEmptyWhenNull(),
                    Serial = objetoMovimentacao.Objeto.To<ObjetoSerial>()?.Serial.ToStringEmptyWhenNull() ?? String.Empty,
                    Placa = objetoMovimentacao.Objeto.To<ObjetoVeiculo>()?.Placa.ToStringEmptyWhenNull() ?? String.Empty,
                    Modelo = objetoMovimentacao.Objeto.Modelo.ToStringEmptyWhenNull(),
                    Marca = objetoMovimentacao.Objeto.Marca.ToStringEmptyWhenNull(),
                    Cor = objetoMovimentacao.Objeto.To<ObjetoVeiculo>()?.Cor.ToStringEmptyWhenNull() ?? String.Empty,
                    Renavam = objetoMovimentacao.Objeto.To<ObjetoVeiculo>()?.Renavam.ToStringEmptyWhenNull() ?? String.Empty,
                    Chassi = objetoMovimentacao.Objeto.To<ObjetoVeiculo>()?.Chassi.ToStringEmptyWhenNull() ?? String.Empty,
                    AnoFabricacao = objetoMovimentacao.Objeto.To<ObjetoVeiculo>()?.AnoFabricacao ?? 0,
                    CombustivelDescricao = objetoMovimentacao.Objeto.To<ObjetoVeiculo>()?.TipoCombustivel.Descricao.ToStringEmptyWhenNull() ?? String.Empty,
                    DataGarantia = objetoMovimentacao.DataFinalGarantia,
                    Defeito = objetoMovimentacao.Defeito.ToStringEmptyWhenNull(),
                    Diagnostico = objetoMovimentacao.Diagnostico.ToStringEmptyWhenNull(),
                    Cilindrada = objetoMovimentacao.Objeto.To<ObjetoVeiculo>()?.Cilindrada.ToStringEmptyWhenNull() ?? String.Empty,
                    Potencia = objetoMovimentacao.Objeto.To<ObjetoVeiculo>()?.Potencia.ToStringEmptyWhenNull() ?? String.Empty,
                    Motor = objetoMovimentacao.Objeto.To<ObjetoVeiculo>()?.Motor.ToStringEmptyWhenNull() ?? String.Empty,
                    Segmento = objetoMovimentacao.Objeto.To<ObjetoVeiculo>()?.Segmento.ToStringEmptyWhenNull() ?? String.Empty
                };
            }

            // Unlike ProjectedAsDto, null input here gives a plain default DTO, not a null-object
            // subtype.
            return new MovimentacaoObjetoGestaoEmpresarialDto();
        }

        public static IEnumerable<MovimentacaoObjetoDto> ProjectedAsCollectionDto(this IEnumerable<ObjetoMovimentacao> objetosMovimentacao)
        {
            var objetos = objetosMovimentacao.ToListEmptyWhenNull(); ;

            if (objetos.Any())
            {
                // Select is deferred, so ProjectedAsDto runs for each element only when the caller
                // enumerates the result. A null element becomes a MovimentacaoObjetoDtoNull.
                return objetos.Select(ProjectedAsDto);
            }

            // This is an empty list typed with the null-object DTO; IEnumerable covariance lets it
            // be returned as IEnumerable<MovimentacaoObjetoDto>.
            return new List<MovimentacaoObjetoDtoNull>();
        }

        public static ObjetoMovimentacao Morfar(this MovimentacaoObjetoDto dto)
        {
            // A MovimentacaoObjetoDtoNull maps back to null, which completes the round trip
            // started in ProjectedAsDto.
            if (!dto.Is<MovimentacaoObjetoDtoNull>())
            {
                // Objeto and the custom fields are rebuilt by their own Morfar extensions while
                // the arguments are evaluated, and the setters fill the factory before Criar
                // builds the entity.
                return FluentFactory<ObjetoMovimentacaoFactory>.Init()
                    .SetarDataFinalGarantia(dto.DataGarantia)
                    .SetarPossuiGarantia(dto.PossuiGarantia)
                    .SetarDefeito(dto.Defeito)
                    .SetarDiagnostico(dto.Diagnostico)
                    .SetarObjeto(dto.Objeto.Morfar())
                    .SetarCamposPersonalizados(dto.Personalizado.Campos.MorfarCollection())
                    .Criar();
            }
            return null;
        }

        public static IEnumerable<ObjetoMovimentacao> MorfarCollection(this IEnumerable<MovimentacaoObjetoDto> dtos)
        {
            var objetos = dtos.ToListEmptyWhenNull();

            // Empty or null input returns null here, not an empty sequence, so callers must check
            // for null.
            if (!objetos.Any())
            {
                return null;
            }
            else
            {
                // Items are sorted by the number of custom fields on their Objeto, most first. A
                // null anywhere in that chain gives a null key, which sorts last in descending
                // order. For counts 3, null and 5, the order is 5, 3, null. Morfar then runs
                // lazily for each item.
                return objetos
                    .OrderByDescending(x => x.Objeto?.Personalizado?.Campos?.Count())
                    .Select(Morfar);
            }
        }
    }
}
