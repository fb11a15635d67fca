/*
 * A null-object form of DevolucaoDto whose overridden getters return fixed empty values: empty
 * strings and sequences, false, zero, DateTime.MinValue, and new Null instances for the nested
 * DTOs. Code holding one can read any of these members, including the nested objects' members,
 * without checking for null.
 */
using System;
using System.Collections.Generic;
using linq = System.Linq;
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class DevolucaoDtoNull : DevolucaoDto
    {
        #region Getters That Handle Null Values
        /// <summary>
        /// A new NotaDevolucaoDtoNull is built on every read, so two reads give different
        /// instances; compare them by content, not by reference.
        /// </summary>
        public override NotaDevolucaoDto NotaDevolucao => new NotaDevolucaoDtoNull();
        public override IEnumerable<ItemDevolucaoDto> Itens => linq.Enumerable.Empty<ItemDevolucaoDto>();
        public override IEnumerable<string> MovimentacoesReferencia => linq.Enumerable.Empty<string>();
        public override string NomeUsuario => string.Empty;
        public override CreditoDevolucaoDto Credito => new CreditoDevolucaoDtoNull();
        public override bool Ativo => false;
        public override TimeSpan Versao => TimeSpan.Zero;

        public override string Id => string.Empty;
        /// <summary>
        /// DateTime.MinValue stands for a date that is not set, the same default the other DTOs
        /// here use.
        /// </summary>
        public override DateTime DataInclusao => DateTime.MinValue;
        public override bool Cancelado => false;

        public override bool IsDevolucaoDav => false;
        public override CancelamentoDevolucaoDto Cancelamento => new CancelamentoDevolucaoDtoNull();
        public override AjusteEstoqueMeiDto AjusteEstoqueMei => new AjusteEstoqueMeiDtoNull();
        public override HistoricoDavDevolvidoDto HistoricoDavDevolvido => new HistoricoDavDevolvidoDtoNull();
        public override string MovimentacaoReferencia => string.Empty;
        public override string MovimentacaoDescricao => string.Empty;
        public override DateTime MovimentacaoDataHoraEmissao => DateTime.MinValue;
        /// <summary>
        /// The default of int, so the return type reads as 0.
        /// </summary>
        public override int TipoDevolucao => default;
        public override string PessoaNome => string.Empty;
        public override string PessoaDocumento => string.Empty;
        public override string PessoaReferencia => string.Empty;

        #endregion

        #region ToText
        /// <summary>
        /// Empty text, so anything that prints ToText writes nothing for this object.
        /// </summary>
        public override string ToText => string.Empty;
        #endregion
    }
}
