/*
 * Fixed empty variant of a room grouping. Its description and portal room code are empty, its
 * linked rooms, price periods and items are empty collections, and its minimum stay is zero. The
 * entity reads as inactive with an empty id, the minimum date and a zero version, yet every
 * weekday flag reads true.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Enum;
using NullGuard;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto
{
    public class AgrupamentoQuartoDtoNull : AgrupamentoQuartoDto
    {
        #region Overrides of AgrupamentoQuartoDto

        public override string Descricao => string.Empty;

        /// <summary>
        /// Each collection getter returns a new empty list on every read. A list of a Null subtype
        /// is accepted as IEnumerable of the base DTO through IEnumerable covariance.
        /// </summary>
        public override IEnumerable<int> QuartosVinculados => new List<int>();

        public override IEnumerable<PeriodoPrecoQuartoDto> PeriodosPrecos => new List<PeriodoPrecoQuartoDtoNull>();
        public override IEnumerable<ProdutoServicoEmpresaDto> Itens => new List<ProdutoServicoEmpresaDtoNull>();

        /// <summary>
        /// All seven weekday flags read true even though Ativo reads false. Code that filters by
        /// weekday alone will therefore not exclude this instance.
        /// </summary>
        public override bool Segunda => true;
        public override bool Terca => true;
        public override bool Quarta => true;
        public override bool Quinta => true;
        public override bool Sexta => true;
        public override bool Sabado => true;
        public override bool Domingo => true;
        public override string CodigoQuartoPortalHunit => string.Empty;
        public override int EstadiaMinima => default(int);

        #endregion

        #region Overrides of EntityBaseDto

        public override string Id => string.Empty;

        public override bool Ativo => false;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override TimeSpan Versao => TimeSpan.Zero;

        #endregion
    }
}
