/*
 * Links the tax situation and CFOP found on a supplier's document to the tax situation and fiscal
 * operation used for the entry. All four members start with non-null defaults, so ToText can be
 * read on a fresh instance. A Null subclass returns empty values for every member.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CsFOP;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using System;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;

namespace MelriRa.Application.Main.Dto.Entradas.RelacoesDadosFornecedorEntrada
{
    /// <summary>
    /// KnownType lets data contract serialization accept the derived situation types CSTICMSDto and
    /// CSOSNDto and the Null subclass where the base types are declared.
    /// </summary>
    [KnownType(typeof(CSTICMSDto))]
    [KnownType(typeof(CSOSNDto))]
    [KnownType(typeof(RelacaoDadosFornecedorEntradaDtoNull))]
    public class RelacaoDadosFornecedorEntradaDto : EntityDto
    {
        private SituacaoTributariaDto _situacaoTributariaFornecedor = new SituacaoTributariaDto();
        public virtual SituacaoTributariaDto SituacaoTributariaFornecedor { get => _situacaoTributariaFornecedor; set => _situacaoTributariaFornecedor = value; }

        private CFOPDto _cfopFornecedor = new CFOPDtoNull();
        public virtual CFOPDto CfopFornecedor { get => _cfopFornecedor; set => _cfopFornecedor = value; }

        private SituacaoTributariaDto _situacaoTributariaEntrada = new SituacaoTributariaDto();
        public virtual SituacaoTributariaDto SituacaoTributariaEntrada { get => _situacaoTributariaEntrada; set => _situacaoTributariaEntrada = value; }

        private OperacaoFiscalDto _operacaoFiscalEntrada = new OperacaoFiscalDtoNull();
        public virtual OperacaoFiscalDto OperacaoFiscalEntrada { get => _operacaoFiscalEntrada; set => _operacaoFiscalEntrada = value; }


        /// <summary>
        /// With codes "00", "5102", "00" and "1102" this yields "CST/CSOSN: 00 CFOP: 5102 &gt;
        /// CST/CSOSN: 00 CFOP: 1102". It throws if any of the four members, or the entry
        /// operation's Cfop, has been set to null.
        /// </summary>
        public override string ToText => $"CST/CSOSN: {SituacaoTributariaFornecedor.Codigo} CFOP: {CfopFornecedor.Codigo} > CST/CSOSN: {SituacaoTributariaEntrada.Codigo} CFOP: {OperacaoFiscalEntrada.Cfop.Codigo}";

    }

    /// <summary>
    /// Each override builds a new default object on every read. The entity fields read as empty Id,
    /// DateTime.MinValue, TimeSpan.Zero and inactive, and ToText is empty.
    /// </summary>
    public class RelacaoDadosFornecedorEntradaDtoNull : RelacaoDadosFornecedorEntradaDto
    {
        public override SituacaoTributariaDto SituacaoTributariaFornecedor => new SituacaoTributariaDto();

        public override CFOPDto CfopFornecedor => new CFOPDtoNull();

        public override SituacaoTributariaDto SituacaoTributariaEntrada => new SituacaoTributariaDto();

        public override OperacaoFiscalDto OperacaoFiscalEntrada => new OperacaoFiscalDtoNull();

        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override TimeSpan Versao => TimeSpan.Zero;

        public override bool Ativo => false;

        public override string ToText => string.Empty;
    }
}
