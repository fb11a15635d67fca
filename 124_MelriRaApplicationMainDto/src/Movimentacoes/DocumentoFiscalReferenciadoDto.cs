/*
 * Holds the values of a referenced fiscal document as a serializable object whose properties start
 * at empty, zero or null-object values, never null, together with a null-object subclass that
 * always reads back those defaults.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// KnownType lets a DataContract-based serializer accept the Null subclass wherever this base
    /// type is declared.
    /// </summary>
    [KnownType(typeof(DocumentoFiscalReferenciadoDtoNull))]
    public class DocumentoFiscalReferenciadoDto
    {
        /// <summary>
        /// Uf and Modelo start as their own null-object types, so a new instance gives nested
        /// objects that are not null.
        /// </summary>
        public virtual UFDto Uf { get; set; } = new UFDtoNull();
        public virtual DateTime DataEmissao { get; set; } = DateTime.MinValue;
        public virtual string Cnpj { get; set; } = string.Empty;
        public virtual string Serie { get; set; } = string.Empty;
        public virtual string Numero { get; set; } = string.Empty;
        public virtual string Cpf { get; set; } = string.Empty;
        public virtual string Ie { get; set; } = string.Empty;
        public virtual ModeloDocumentoFiscalDto Modelo { get; set; } = new ModeloDocumentoFiscalDtoNull();
        public virtual string ChaveAcessoCte { get; set; } = string.Empty;
        public virtual int NumeroEcf { get; set; } = default(int);
        public virtual string NumeroFabricacao { get; set; } = string.Empty;
        public virtual int NumeroCoo { get; set; } = default(int);
        public virtual string ChaveAcesso { get; set; } = string.Empty;
        public virtual decimal PercentualFunrural { get; set; } = decimal.Zero;
        public virtual bool ChaveAcessoSigilosa { get; set; } = default(bool);
    }
    /// <summary>
    /// Only the getters are overridden, so assignments still reach the inherited setters and
    /// backing fields, but reads ignore them and return the fixed defaults.
    /// </summary>
    public class DocumentoFiscalReferenciadoDtoNull : DocumentoFiscalReferenciadoDto
    {
        /// <summary>
        /// Each read builds a new UFDtoNull, and Modelo does the same, so repeated reads return
        /// different objects.
        /// </summary>
        public override UFDto Uf => new UFDtoNull();
        public override DateTime DataEmissao => DateTime.MinValue;
        public override string Cnpj => string.Empty;
        public override string Serie => string.Empty;
        public override string Numero => string.Empty;
        public override string Cpf => string.Empty;
        public override string Ie => string.Empty;
        public override ModeloDocumentoFiscalDto Modelo => new ModeloDocumentoFiscalDtoNull();
        public override string ChaveAcessoCte => string.Empty;
        public override int NumeroEcf => default(int);
        public override string NumeroFabricacao => string.Empty;
        public override int NumeroCoo => default(int);
        public override string ChaveAcesso => string.Empty;
        public override decimal PercentualFunrural => decimal.Zero;
        public override bool ChaveAcessoSigilosa => default(bool);
    }
}
