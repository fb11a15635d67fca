/*
 * Carries one accounting-panel file record: its type, file name, user name, a text form of the
 * type and a date. Each string property starts as an empty string and its setter throws
 * ArgumentNullException on null, so reads never return null. Every member is virtual so
 * ArquivoZenrizoContabilDtoNull can replace the getters.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil
{
    /// <summary>
    /// KnownType lets DataContract serialization accept the ArquivoZenrizoContabilDtoNull subclass
    /// where this base type is declared.
    /// </summary>
    [KnownType(typeof(ArquivoZenrizoContabilDtoNull))]
    public class ArquivoZenrizoContabilDto
    {
        /// <summary>
        /// With no initializer, Tipo starts at the enum's zero value until a caller assigns it.
        /// </summary>
        public virtual TipoArquivoPainelContabil Tipo { get; set; }

        public virtual string NomeArquivo
        {
            get => this.nomeArquivoField;
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value"); 
                this.nomeArquivoField = value;
            }
        }

        public virtual string NomeUsuario
        {
            get => this.nomeUsuarioField;
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value"); 
                this.nomeUsuarioField = value;
            }
        }

        public virtual string TipoToText
        {
            get => this.tipoToTextField;
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value"); 
                this.tipoToTextField = value;
            }
        }

        /// <summary>
        /// The base record starts at DateTime.MinValue, while the null subclass reports the current
        /// time instead.
        /// </summary>
        public virtual DateTime Data { get; set; } = DateTime.MinValue;

        private string nomeArquivoField = string.Empty;
        private string nomeUsuarioField = string.Empty;
        private string tipoToTextField = string.Empty;
    }
}
