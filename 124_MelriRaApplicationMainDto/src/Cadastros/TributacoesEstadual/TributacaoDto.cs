/*
 * Groups tax-related DTOs: an ECF taxation code with its percentage, two base-calculation modality
 * types that each hold a code and a description, and a fiscal operation. The fiscal operation is
 * built on a CFOP plus flags for stock, financial, invoice-total, PIS/COFINS credit and commission
 * effects. Every class has a Null subclass that returns fixed empty values and is listed through
 * KnownType for data-contract serialization.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CsFOP;
using MelriRa.Infrastructure.Crosscutting.Enum;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual
{
    [KnownType(typeof(TributacaoEcfDtoNull))]
    public class TributacaoEcfDto
    {
        /// <summary>
        /// Defaults to NaoTributado_N1, the same value the Null subclass returns, so a fresh object
        /// and the null object agree on the code.
        /// </summary>
        public virtual Tributacao Tributacao { get; set; } = Tributacao.NaoTributado_N1;
        public virtual decimal Percentual { get; set; }
    }

    public class TributacaoEcfDtoNull : TributacaoEcfDto
    {
        public override Tributacao Tributacao { get { return Tributacao.NaoTributado_N1; } }
        public override decimal Percentual { get { return decimal.Zero; } }
    }

    [KnownType(typeof(ModalidadeBaseCalculoDtoNull))]
    public class ModalidadeBaseCalculoDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        [AllowNull] private string _descricao = string.Empty;
    }

    public class ModalidadeBaseCalculoDtoNull : ModalidadeBaseCalculoDto
    {
        public override int Codigo { get { return 0; } }
        public override string Descricao { get { return string.Empty; } }
    }

    /// <summary>
    /// Mirrors ModalidadeBaseCalculoDto field for field but is a distinct type, so a value of one
    /// cannot be assigned where the other is declared.
    /// </summary>
    [KnownType(typeof(ModalidadeBaseCalculoSTDtoNull))]
    public class ModalidadeBaseCalculoSTDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        [AllowNull] private string _descricao = string.Empty;
    }

    public class ModalidadeBaseCalculoSTDtoNull : ModalidadeBaseCalculoSTDto
    {
        public override int Codigo { get { return 0; } }
        public override string Descricao { get { return string.Empty; } }
    }

    [KnownType(typeof(OperacaoFiscalDtoNull))]
    public class OperacaoFiscalDto : EntityDto
    {
        public virtual CFOPDto Cfop
        {
            get { return _cfop; }
            set { _cfop = value; }
        }
        public virtual string CodigoContabil
        {
            get { return _codigoContabil; }
            set { _codigoContabil = value; }
        }
        public virtual bool MovimentaEstoque { get; set; }
        public virtual bool MovimentaFinanceiro { get; set; }
        public virtual bool CompoeTotalNota { get; set; }
        public virtual bool GeraCreditoPisCofins { get; set; }
        public virtual bool GeraComissao { get; set; }

        /// <summary>
        /// Formats Cfop as "code - description", so Codigo 1 with Descricao "X" gives "1 - X". On a
        /// fresh object Cfop is a CFOPDtoNull, so the text depends on what that type returns.
        /// </summary>
        public override string ToText { get { return string.Format("{0} - {1}", Cfop.Codigo, Cfop.Descricao); } }

        /// <summary>
        /// Starts as a CFOPDtoNull so ToText can read Cfop.Codigo and Cfop.Descricao without a null
        /// check.
        /// </summary>
        [AllowNull] private CFOPDto _cfop = new CFOPDtoNull();
        [AllowNull] private string _codigoContabil = string.Empty;
    }

    /// <summary>
    /// Inherited setters still accept values, but every getter here returns a constant, and Cfop
    /// gives a new CFOPDtoNull on each read.
    /// </summary>
    public class OperacaoFiscalDtoNull : OperacaoFiscalDto
    {
        public override CFOPDto Cfop { get { return new CFOPDtoNull(); } }
        public override string CodigoContabil { get { return string.Empty; } }
        public override bool MovimentaEstoque { get { return false; } }
        public override bool MovimentaFinanceiro { get { return false; } }
        public override bool CompoeTotalNota { get { return false; } }
        public override bool GeraCreditoPisCofins { get { return false; } }
        public override bool GeraComissao { get { return false; } }
        public override string Id { get { return string.Empty; } }
        public override bool Ativo { get { return false; } }
        public override DateTime DataInclusao { get { return DateTime.MinValue; } }
        public override TimeSpan Versao { get { return TimeSpan.Zero; } }
        public override string ToText { get { return string.Empty; } }
    }
}
