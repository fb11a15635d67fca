/*
 * Describes one item line of a movement for listing: movement number and type, issue time, person,
 * situation, operator, item, stock data, a service-order status text, a financial flag and a
 * group. TipoText and HoraEmissao are computed on every read from Tipo and DataHoraEmissao through
 * helper methods. ItemMovimentacaoDtoNull is an empty placeholder subclass that overrides most
 * properties with fixed values. KnownType lets data-contract serialization accept that subclass
 * wherever the base type is declared.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(ItemMovimentacaoDtoNull))]
    public class ItemMovimentacaoDto
    {
        public virtual long NumeroMovimentacao { get; set; }

        public virtual TipoMovimentacao Tipo { get; set; } = TipoMovimentacao.Venda;

        public virtual string TipoText
        {
            get { return HelperEnum.RetornarDescricao(Tipo); }
        }

        /// <summary>
        /// The default is taken when the object is constructed, so an unassigned instance reports
        /// its creation time as the issue time.
        /// </summary>
        public virtual DateTime DataHoraEmissao { get; set; } = DateTime.Now;

        public virtual string HoraEmissao
        {
            get { return HelperTime.FormatarHora(DataHoraEmissao, FormatoHora.Horas); }
        }
        /// <summary>
        /// Reference properties start as placeholder instances and throw on null in their setters,
        /// so callers can read through them without null checks.
        /// </summary>
        private PessoaDto pessoa = new PessoaDtoNull();
        public virtual PessoaDto Pessoa
        {
            get { return pessoa; }
            set { pessoa = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        private SituacaoMovimentacaoDto situacao = new SituacaoMovimentacaoDto();
        public virtual SituacaoMovimentacaoDto Situacao
        {
            get { return situacao; }
            set { situacao = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        private string operador = string.Empty;
        public virtual string Operador
        {
            get { return operador; }
            set { operador = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        private ItemDto item = new ItemDtoNull();
        public virtual ItemDto Item
        {
            get { return item; }
            set { item = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        private string informacaoEstoque = string.Empty;
        public virtual string InformacaoEstoque
        {
            get { return informacaoEstoque; }
            set { informacaoEstoque = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        public virtual decimal SaldoAtualEstoque { get; set; } = 0;

        private string descricaoStatusDocumentoAuxiliarOrdemServico = string.Empty;
        public virtual string DescricaoStatusDocumentoAuxiliarOrdemServico
        {
            get { return descricaoStatusDocumentoAuxiliarOrdemServico; }
            set { descricaoStatusDocumentoAuxiliarOrdemServico = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        public virtual bool MovimentacaoItemFinanceiro { get; set; } = false;

        private string grupo = string.Empty;
        public virtual string Grupo
        {
            get { return grupo; }
            set { grupo = value ?? throw new ArgumentNullException(nameof(value)); }
        }
    }
    /// <summary>
    /// Only getters are overridden, so assigning a property here still runs the inherited setter,
    /// but reads keep returning the fixed value. Through virtual dispatch, TipoText gives the Venda
    /// description and HoraEmissao formats the hour of DateTime.MinValue.
    /// DescricaoStatusDocumentoAuxiliarOrdemServico is not overridden and reads the base field,
    /// which is empty by default.
    /// </summary>
    public class ItemMovimentacaoDtoNull : ItemMovimentacaoDto
    {
        public override long NumeroMovimentacao => 0;

        public override TipoMovimentacao Tipo => TipoMovimentacao.Venda;

        public override DateTime DataHoraEmissao => DateTime.MinValue;

        /// <summary>
        /// Pessoa, Situacao and Item build a new object on each read, so two reads never return the
        /// same instance.
        /// </summary>
        public override PessoaDto Pessoa => new PessoaDtoNull();

        public override SituacaoMovimentacaoDto Situacao => new SituacaoMovimentacaoDto();

        public override string Operador => string.Empty;

        public override ItemDto Item => new ItemDtoNull();

        public override string InformacaoEstoque => string.Empty;

        public override decimal SaldoAtualEstoque => 0;

        public override bool MovimentacaoItemFinanceiro => false;

        public override string Grupo => string.Empty;
    }
}
