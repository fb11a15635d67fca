/*
 * Describes a disassembly production order: its number, description, issue time, quantity, the
 * disassembled product's reference and description, a note, the current status, the statuses it
 * may move to, history entries, the disassembled product and raw-material items, the
 * collaborators, and a preformatted duration text. Every member is virtual so that
 * OrdemProducaoDesmontagemDtoNull can replace the values with fixed empty ones. Reference members
 * start as empty strings, empty sequences or new objects, so an unset instance yields no nulls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Movimentacoes;
using NClone;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao
{
    /// <summary>
    /// Tells DataContractSerializer that an OrdemProducaoDesmontagemDtoNull may appear wherever
    /// this type is declared, so the null-object subclass survives serialization through base-typed
    /// members.
    /// </summary>
    [KnownType(typeof(OrdemProducaoDesmontagemDtoNull))]
    public class OrdemProducaoDesmontagemDto : EntityVersaoDto
    {
        public virtual long Numero { get; set; }

        private string _descricao = string.Empty;

        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }
        /// <summary>
        /// Defaults to the local time when the instance is built, not when the order is stored.
        /// </summary>
        public virtual DateTime DataHoraEmissao { get; set; } = DateTime.Now;

        public virtual decimal Quantidade { get; set; }

        private string _produtoDesmontadoReferencia = string.Empty;

        public virtual string ProdutoDesmontadoReferencia
        {
            get { return _produtoDesmontadoReferencia; }
            set { _produtoDesmontadoReferencia = value; }
        }

        private string _produtoDesmontadoDescricao = string.Empty;

        public virtual string ProdutoDesmontadoDescricao
        {
            get { return _produtoDesmontadoDescricao; }
            set { _produtoDesmontadoDescricao = value; }
        }

        private string _observacao = string.Empty;

        public virtual string Observacao
        {
            get { return _observacao; }
            set { _observacao = value; }
        }

        /// <summary>
        /// A new status object rather than null, so callers can read its members on an unset order.
        /// </summary>
        private SituacaoMovimentacaoDto _situacao = new SituacaoMovimentacaoDto();

        public virtual SituacaoMovimentacaoDto Situacao
        {
            get { return _situacao; }
            set { _situacao = value; }
        }

        private IEnumerable<SituacaoMovimentacaoDto> _situacoesDisponiveis = Enumerable.Empty<SituacaoMovimentacaoDto>();

        public virtual IEnumerable<SituacaoMovimentacaoDto> SituacoesDisponiveis
        {
            get { return _situacoesDisponiveis; }
            set { _situacoesDisponiveis = value; }
        }

        private IEnumerable<HistoricoIndustriaDto> _historicos = Enumerable.Empty<HistoricoIndustriaDto>();

        public virtual IEnumerable<HistoricoIndustriaDto> Historicos
        {
            get { return _historicos; }
            set { _historicos = value; }
        }

        private ItemEstoqueOrdemProducaoDto _produtoDesmontado = new ItemEstoqueOrdemProducaoDto();

        public virtual ItemEstoqueOrdemProducaoDto ProdutoDesmontado
        {
            get { return _produtoDesmontado; }
            set { _produtoDesmontado = value; }
        }

        /// <summary>
        /// The empty sequence is typed with the Null subclass but fits the base-typed field because
        /// IEnumerable is covariant; it holds no elements either way.
        /// </summary>
        private IEnumerable<ItemEstoqueOrdemProducaoDto> _materiasPrimas = Enumerable.Empty<ItemEstoqueOrdemProducaoDtoNull>();

        public virtual IEnumerable<ItemEstoqueOrdemProducaoDto> MateriasPrimas
        {
            get { return _materiasPrimas; }
            set { _materiasPrimas = value; }
        }

        private IEnumerable<ColaboradorEtapaOrdemProducaoDto> _colaboradores = Enumerable.Empty<ColaboradorEtapaOrdemProducaoDto>();

        public virtual IEnumerable<ColaboradorEtapaOrdemProducaoDto> Colaboradores
        {
            get => _colaboradores;
            set => _colaboradores = value;
        }

        /// <summary>
        /// Stored as text set by the caller; nothing here computes it from the order's times.
        /// </summary>
        private string _duracaoString = string.Empty;

        public virtual string DuracaoString
        {
            get { return _duracaoString; }
            set { _duracaoString = value; }
        }

        /// <summary>
        /// Joins number and description with " - ", so Numero 42 and Descricao "Motor" give "42 -
        /// Motor"; an empty description still leaves the trailing "42 - ".
        /// </summary>
        public override string ToText => $"{Numero} - {Descricao}";
    }
} 
