/*
 * Holds spectacle-frame measurements, as strings, together with a free-text note, and a
 * null-object subclass whose getters all return empty strings. Each setter rejects null, so every
 * field is always at least empty. ArmacaoToText builds a one-line summary of the five measurements
 * but leaves out the note.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    /// <summary>
    /// KnownType lets a data-contract serializer accept ArmacaoOticaDtoNull where this type is
    /// declared.
    /// </summary>
    [KnownType(typeof(ArmacaoOticaDtoNull))]
    public class ArmacaoOticaDto
    {
        /// <summary>
        /// Measurements are plain strings, so units and number formats are whatever the caller
        /// supplies.
        /// </summary>
        private string vertical = string.Empty;
        private string ponte = string.Empty;
        private string horizontal = string.Empty;
        private string diagonal = string.Empty;
        private string distanciaVertice = string.Empty;
        private string observacao = string.Empty;

        public ArmacaoOticaDto()
        {
        }

        public virtual string Vertical
        {
            get { return this.vertical; }
            // Each setter here throws on null, so callers clear a field by passing string.Empty.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.vertical = value;
            }
        }

        public virtual string Ponte
        {
            get { return this.ponte; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.ponte = value;
            }
        }

        public virtual string Horizontal
        {
            get { return this.horizontal; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.horizontal = value;
            }
        }

        public virtual string Diagonal
        {
            get { return this.diagonal; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.diagonal = value;
            }
        }

        public virtual string DistanciaVertice
        {
            get { return this.distanciaVertice; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.distanciaVertice = value;
            }
        }

        public virtual string Observacao
        {
            get { return this.observacao; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.observacao = value;
            }
        }

        /// <summary>
        /// Not virtual, but it reads the virtual getters, so the null subclass yields the labels
        /// with empty values. E.g. Vertical "40", Ponte "18", Horizontal "52", Diagonal "55",
        /// DistanciaVertice "12" give "Vertical: 40  *Ponte: 18  *Horizontal: 52  *Diagonal: 55
        /// *Distância: 12".
        /// </summary>
        public string ArmacaoToText
        {
            get
            {
                return string.Format("Vertical: {0}  " +
                    "*Ponte: {1}  " +
                    "*Horizontal: {2}  " +
                    "*Diagonal: {3}  " +
                    "*Distância: {4}", this.Vertical, this.Ponte, this.Horizontal, this.Diagonal, this.DistanciaVertice);
            }
        }
    }

    /// <summary>
    /// Only getters are overridden, so assignments still pass through the base setters, but reads
    /// always return empty.
    /// </summary>
    public class ArmacaoOticaDtoNull : ArmacaoOticaDto
    {
        public override string Vertical
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Ponte
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Horizontal
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Diagonal
        {
            get
            {
                return string.Empty;
            }
        }

        public override string DistanciaVertice
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Observacao is blanked here even though ArmacaoToText never includes it.
        /// </summary>
        public override string Observacao
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
