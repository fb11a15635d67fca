/*
 * Promotion record with a validity date range, a flag for restricting it to set hours, and
 * collections of items, weekdays and product labels.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Promocoes
{
    [KnownType(typeof(PromocaoDtoNull))]
    public class PromocaoDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual DateTime DataVigenciaInicial { get; set; }
        public virtual DateTime DataVigenciaFinal { get; set; }
        public virtual bool RespeitarHorario { get; set; } = false;

        /// <summary>
        /// Collections start empty rather than null, so callers can enumerate a new instance
        /// directly.
        /// </summary>
        public virtual IEnumerable<ItemPromocaoDto> Itens { get; set; } = Enumerable.Empty<ItemPromocaoDto>();
        public virtual IEnumerable<DiaPromocaoDto> DiasSemana { get; set; } = Enumerable.Empty<DiaPromocaoDto>();
        public virtual IEnumerable<ProdutoServicoEtiquetaDto> ProdutosServicos { get; set; } = Enumerable.Empty<ProdutoServicoEtiquetaDto>();

        /// <summary>
        /// Display strings for the validity dates are set on their own and are not kept in sync
        /// with the DateTime properties.
        /// </summary>
        public string DataVigenciaInicialToText { get; set; } = string.Empty;
        public string DataVigenciaFinalToText { get; set; } = string.Empty;

        public override string ToText { get => Descricao; }
    }
}
