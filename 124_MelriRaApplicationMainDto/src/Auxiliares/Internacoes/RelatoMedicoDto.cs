/*
 * Holds one medical report entry made of a timestamp, summary, detail and user, with string
 * setters that reject null, and ToText joins summary and detail into one line. RelatoMedicoDtoNull
 * returns fixed empty values.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Internacoes
{
    [KnownType(typeof(RelatoMedicoDtoNull))]
    public class RelatoMedicoDto
    {
        /// <summary>
        /// Starts at DateTime.MinValue, not at the creation time.
        /// </summary>
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
        
        private string resumo = string.Empty;
        public virtual string Resumo
        {
            get { return resumo; }
            set { resumo = value ?? throw new ArgumentNullException(nameof(value)); }
        }
        
        private string descricao = string.Empty;
        public virtual string Descricao
        {
            get { return descricao; }
            set { descricao = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        private string usuario = string.Empty;
        public virtual string Usuario
        {
            get { return usuario; }
            set { usuario = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        /// <summary>
        /// Joins with a hyphen only when Descricao is non-empty: "Febre" and "38C" give
        /// "Febre-38C", while an empty Descricao gives just "Febre".
        /// </summary>
        public virtual string ToText
        {
            get
            {
                if (!string.IsNullOrEmpty(Descricao))
                    return $"{Resumo}-{Descricao}";
                return $"{Resumo}";
            }
        }
    }

    /// <summary>
    /// ToText is not overridden, so it runs on the empty overrides below and yields an empty
    /// string.
    /// </summary>
    public class RelatoMedicoDtoNull : RelatoMedicoDto
    {
        public override DateTime DataHora { get { return DateTime.MinValue; } }
        public override string Resumo { get { return string.Empty; } }
        public override string Usuario { get { return string.Empty; } }
        public override string Descricao { get { return string.Empty; } }
    }
}
