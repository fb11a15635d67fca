/*
 * Carries one movement in a person's history: its origin, number, issue date, model and series,
 * item value, discount and total, plus its items, situation and related objects. Every string,
 * collection and object property starts non-null, as an empty string, an empty sequence or a new
 * situation object. Each of those setters throws ArgumentNullException on null, so consumers can
 * read and enumerate them without null checks. ValorItens, Desconto and Total are stored
 * independently, and nothing here computes one from the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class HistoricoPessoaMovimentacaoDto
    {
        private string origem = string.Empty;
        public string Origem
        {
            get { return origem; }
            set { origem = value ?? throw new ArgumentNullException(nameof(value)); }
        }
        public long Numero { get; set; } = 0;

        public DateTime DataEmissao { get; set; } = DateTime.MinValue;

        private string modelo = string.Empty;
        public string Modelo
        {
            get { return modelo; }
            set { modelo = value ?? throw new ArgumentNullException(nameof(value)); }
        }
        private string serie = string.Empty;
        public string Serie
        {
            get { return serie; }
            set { serie = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        public decimal ValorItens { get; set; } = 0;
        public decimal Desconto { get; set; } = 0;
        public decimal Total { get; set; } = 0;

        private IEnumerable<HistoricoPessoaItemMovimentacaoDto> itens = Enumerable.Empty<HistoricoPessoaItemMovimentacaoDto>();
        public IEnumerable<HistoricoPessoaItemMovimentacaoDto> Itens
        {
            get { return itens; }
            set { itens = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        private SituacaoMovimentacaoDto situacao = new SituacaoMovimentacaoDto();
        public SituacaoMovimentacaoDto Situacao
        {
            get { return situacao; }
            set { situacao = value ?? throw new ArgumentNullException(nameof(value)); }
        }


        /// <summary>
        /// Starts as an empty sequence, so enumerating Objetos before it is assigned yields no
        /// elements.
        /// </summary>
        private IEnumerable<MovimentacaoObjetoDto> objetos = Enumerable.Empty<MovimentacaoObjetoDtoNull>();
        /// <summary>
        /// Objetos relacionados a esta movimentação, como,
        /// veiculos, frete, etc...
        /// </summary>
        public IEnumerable<MovimentacaoObjetoDto> Objetos
        {
            get { return objetos; }
            set { objetos = value ?? throw new ArgumentNullException(nameof(value)); }
        }
    }
}
