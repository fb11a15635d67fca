/*
 * Holds the data of an Obito record. Every field starts as an empty string, DateTime.MinValue or a
 * PessoaDtoNull, so reads give null only if a caller assigns null. ObitoDtoNull overrides the
 * getters with fixed empty values. ToText reads the virtual Causa and Relatorio, so it returns an
 * empty string for that subclass.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Internacoes
{
    /// <summary>
    /// KnownType lets DataContractSerializer accept an ObitoDtoNull wherever an ObitoDto is
    /// declared.
    /// </summary>
    [KnownType(typeof(ObitoDtoNull))]
    public class ObitoDto
    {
        private PessoaDto veterinario = new PessoaDtoNull();

        public virtual PessoaDto Veterinario { get { return veterinario; } set { veterinario = value; } }
        private string veterinarioReferencia = string.Empty;

        public virtual string VeterinarioReferencia { get { return veterinarioReferencia; } set { veterinarioReferencia = value; } }
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
        private string causa = string.Empty;

        public virtual string Causa { get { return causa; } set { causa = value; } }
        private string relatorio = string.Empty;

        public virtual string Relatorio { get { return relatorio; } set { relatorio = value; } }
        private string usuario = string.Empty;

        public virtual string Usuario { get { return usuario; } set { usuario = value; } }

        public virtual string ToText
        {
            get
            {
                // The hyphen is added only when Causa has text. With Causa "A" and Relatorio "B"
                // the result is "A-B". With an empty Causa it is just "B", and with both empty it
                // is "".
                return (!string.IsNullOrEmpty(Causa)) ? $"{Causa}-{Relatorio}" : $"{Relatorio}";
            }
        }
    }

    /// <summary>
    /// Only the getters are overridden, so the inherited setters still write the base fields. Those
    /// values are never read back through these properties.
    /// </summary>
    public class ObitoDtoNull : ObitoDto
    {
        public override PessoaDto Veterinario
        {
            get
            {
                return new PessoaDtoNull();
            }
        }
        public override string VeterinarioReferencia
        {
            get
            {
                return string.Empty;
            }
        }
        public override DateTime DataHora
        {
            get
            {
                return DateTime.MinValue;
            }
        }
        public override string Causa
        {
            get
            {
                return string.Empty;
            }
        }
        public override string Relatorio
        {
            get
            {
                return string.Empty;
            }
        }
        public override string Usuario
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
