/*
 * Describes a fiscal document model by a numeric code, a model string and a description, and
 * renders it as text through the ToText override of BaseDto. Descricao and Modelo start empty and
 * refuse null. Every property is virtual, so ModeloDocumentoFiscalDtoNull can pin them to empty
 * values.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// Registers the null subtype for DataContract serialization so it round-trips as its own type.
    /// </summary>
    [KnownType(typeof(ModeloDocumentoFiscalDtoNull))]
    public class ModeloDocumentoFiscalDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        private string _descricao = string.Empty;
        public virtual string Descricao
        {
            get => _descricao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ModeloDocumentoFiscalDto::Descricao()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ModeloDocumentoFiscalDto::Descricao()' to null.");
                }
                _descricao = value;
            }
        }
        private string _modelo = string.Empty;
        public virtual string Modelo
        {
            get => _modelo ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ModeloDocumentoFiscalDto::Modelo()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ModeloDocumentoFiscalDto::Modelo()' to null.");
                }
                _modelo = value;
            }
        }
        /// <summary>
        /// Concatenation binds tighter than ??, so the result is always the joined string. For
        /// example, Modelo "01" and Descricao "Nota" give "01 - Nota", and the null object gives "
        /// - ".
        /// </summary>
        public override string ToText => Modelo + " - " + Descricao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ModeloDocumentoFiscalDto::ToText()' is null.");
    }
}
