/*
 * Holds the header of a sale-price formation: an identifier, number, timestamp, total, the person
 * it belongs to, its items and a list of price-adjustment indices. Reference members start as
 * empty strings, Null-suffixed placeholders or empty lists, and their setters reject null with
 * ArgumentNullException. FormacaoPrecovendaDtoNull is the placeholder header. Its getters return
 * zero, DateTime.MinValue, empty strings and new empty lists, whatever was assigned. KnownType
 * registers it for data-contract serialization.
 */
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(FormacaoPrecovendaDtoNull))]
    public class FormacaoPrecovendaDto
    {
        private string _id = string.Empty;
        private PessoaDto _pessoa = new PessoaDtoNull();
        /// <summary>
        /// The initial list holds the FormacaoPrecoVendaItemDtoNull element type but is exposed
        /// only as an IEnumerable of the base type. Callers therefore see it as a read-only
        /// sequence until the whole sequence is replaced through the setter.
        /// </summary>
        private IEnumerable<FormacaoPrecoVendaItemDto> _formacaoPrecoVendaItens = new List<FormacaoPrecoVendaItemDtoNull>();
        private IEnumerable<AlteracaoPrecoDto> _listaIndiceCalculoPrecoDeVendas = new List<AlteracaoPrecoDtoNull>();

        public virtual string Id 
        { 
            get { return _id; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _id = value;
            }
        }
        public virtual long Numero { get; set; }
        /// <summary>
        /// DateTime.MinValue is the same value as default(DateTime), so an unassigned header reads
        /// as the earliest possible date.
        /// </summary>
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Total is stored as given; nothing here derives it from FormacaoPrecoVendaItens.
        /// </summary>
        public virtual decimal Total { get; set; }

        public virtual PessoaDto Pessoa
        {
            get { return _pessoa; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _pessoa = value;
            }
        }

        public virtual IEnumerable<FormacaoPrecoVendaItemDto> FormacaoPrecoVendaItens 
        { 
            get { return _formacaoPrecoVendaItens; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _formacaoPrecoVendaItens = value;
            }
        }
        public virtual IEnumerable<AlteracaoPrecoDto> ListaIndiceCalculoPrecoDeVendas
        {
            get { return _listaIndiceCalculoPrecoDeVendas; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _listaIndiceCalculoPrecoDeVendas = value;
            }
        }
    }
    public class FormacaoPrecovendaDtoNull : FormacaoPrecovendaDto
    {
        public override string Id
        {
            get { return string.Empty; }
        }

        public override PessoaDto Pessoa
        {
            get { return new PessoaDtoNull(); }
        }

        public override long Numero
        {
            get { return 0; }
        }

        public override DateTime DataHora
        {
            get { return DateTime.MinValue; }
        }

        public override decimal Total
        {
            get { return decimal.Zero; }
        }

        public override IEnumerable<FormacaoPrecoVendaItemDto> FormacaoPrecoVendaItens
        {
            // Each read returns a new empty list, so anything added to it through a cast is gone
            // on the next read.
            get { return new List<FormacaoPrecoVendaItemDtoNull>(); }
        }

        public override IEnumerable<AlteracaoPrecoDto> ListaIndiceCalculoPrecoDeVendas
        {
            get { return new List<AlteracaoPrecoDtoNull>(); }
        }
    }
}
