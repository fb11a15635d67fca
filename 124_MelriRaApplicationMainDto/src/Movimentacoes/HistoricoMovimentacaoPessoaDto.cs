/*
 * Holds one movement record for a person: name and document, movement type and its description,
 * number, issue date, totals, situation, items, objects and a nature-of-operation description.
 * Every reference property starts at an empty string or an empty sequence, and each setter throws
 * on null, so consumers can read or enumerate without null checks. Tipo has no storage of its own;
 * it is recomputed from TipoMovimentacao each time it is read.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class HistoricoMovimentacaoPessoaDto
    {
        public string PessoaNome {
            get { return this.pessoaNome; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.pessoaNome = value;
            }
        }

        public string PessoaDocumento {
            get { return this.pessoaDocumento; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.pessoaDocumento = value;
            }
        }

        /// <summary>
        /// Defaults to TipoMovimentacao.Null, so Tipo can be read before any type is assigned.
        /// </summary>
        public TipoMovimentacao TipoMovimentacao { get; set; } = TipoMovimentacao.Null;

        /// <summary>
        /// Calls the RetornarDescricao extension on every read and has no setter. To change this
        /// text, assign TipoMovimentacao.
        /// </summary>
        public string Tipo
        {
            get { return this.TipoMovimentacao.RetornarDescricao(); }
        }

        public Int64 Numero { get; set; }

        public DateTime Emissao { get; set; } = DateTime.MinValue;

        public decimal TotalProdutos { get; set; }

        public decimal TotalServicos { get; set; }

        /// <summary>
        /// TotalProdutos, TotalServicos and Total are independent values. Nothing here sums the
        /// first two into Total.
        /// </summary>
        public decimal Total { get; set; }

        public string Situacao {
            get { return this.situacao; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.situacao = value;
            }
        }

        /// <summary>
        /// The setter keeps the sequence reference as given and does not materialize it. A deferred
        /// query is therefore run again on each enumeration.
        /// </summary>
        public IEnumerable<HistoricoMovimentacaoItemDto> Itens
        {
            get { return this.itens; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.itens = value;
            }
        }

        public IEnumerable<MovimentacaoObjetoDto> Objetos
        {
            get { return this.objetos; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.objetos = value;
            }
        }

        public string DescricaoNaturezaOperacao
        {
            get { return this.descricaoNaturezaOperacao; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.descricaoNaturezaOperacao = value;
            }
        }

        private string pessoaNome = string.Empty;
        private string pessoaDocumento = string.Empty;
        private string situacao = string.Empty;
        private IEnumerable<HistoricoMovimentacaoItemDto> itens = Enumerable.Empty<HistoricoMovimentacaoItemDto>();
        /// <summary>
        /// The empty sequence of MovimentacaoObjetoDtoNull fits this
        /// IEnumerable&lt;MovimentacaoObjetoDto&gt; field through IEnumerable&lt;T&gt; covariance.
        /// This requires MovimentacaoObjetoDtoNull to be a reference type derived from
        /// MovimentacaoObjetoDto. It yields no elements either way.
        /// </summary>
        private IEnumerable<MovimentacaoObjetoDto> objetos = Enumerable.Empty<MovimentacaoObjetoDtoNull>();
        private string descricaoNaturezaOperacao = string.Empty;
    }
}
