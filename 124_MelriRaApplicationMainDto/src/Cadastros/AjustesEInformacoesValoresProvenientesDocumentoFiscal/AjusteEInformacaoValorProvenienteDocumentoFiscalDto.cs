/*
 * Defines a DTO for a fiscal-document adjustment entry, holding a code and a description on top of
 * EntityDto, plus a null-object subclass that stands in when no entry exists. Both string fields
 * start empty, and their setters reject null, so reads never return null. The null subclass
 * overrides every getter with an empty or zero value but keeps the base setters.
 */
using NullGuard;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.AjustesEInformacoesValoresProvenientesDocumentoFiscal
{
    /// <summary>
    /// KnownType lets a data-contract serializer accept the null subclass wherever this type is
    /// declared.
    /// </summary>
    [KnownType(typeof(AjusteEInformacaoValorProvenienteDocumentoFiscalDtoNull))]
    public class AjusteEInformacaoValorProvenienteDocumentoFiscalDto : EntityDto
    {
        private string codigo = string.Empty;
        private string descricao = string.Empty;

        public AjusteEInformacaoValorProvenienteDocumentoFiscalDto()
        {
        }

        public virtual string Codigo
        {
            get { return this.codigo; }
            // The setter throws on null, so callers must pass string.Empty to clear the value.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.codigo = value;
            }
        }

        public virtual string Descricao
        {
            get { return this.descricao; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.descricao = value;
            }
        }

        /// <summary>
        /// Joins code and description, e.g. Codigo "01" and Descricao "Estorno" give "01 -
        /// Estorno".
        /// </summary>
        public override string ToText
        {
            get
            {
                return string.Format("{0} - {1}", this.Codigo, this.Descricao);
            }
        }

    }

    /// <summary>
    /// Only getters are overridden, so assigning to its properties still runs the base setters and
    /// stores values that reads then ignore.
    /// </summary>
    public class AjusteEInformacaoValorProvenienteDocumentoFiscalDtoNull : AjusteEInformacaoValorProvenienteDocumentoFiscalDto
    {
        /// <summary>
        /// Returns empty instead of the " - " that the base format would produce from two empty
        /// strings.
        /// </summary>
        public override string ToText
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Codigo
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Descricao
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Versao, Id, DataInclusao and Ativo override EntityDto members with fixed zero, empty,
        /// minimum or false values.
        /// </summary>
        public override TimeSpan Versao
        {
            get
            {
                return TimeSpan.Zero;
            }
        }

        public override string Id
        {
            get
            {
                return string.Empty;
            }
        }
 
        public override DateTime DataInclusao
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public override bool Ativo
        {
            get
            {
                return false;
            }
        }
    }
}
