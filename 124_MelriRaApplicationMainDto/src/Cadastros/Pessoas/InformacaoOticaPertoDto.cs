/*
 * Holds near-vision lens values, all kept as strings: spherical, cylindrical, axis, DNP, height
 * and addition. PertoToText formats them into one labelled line. Each setter throws on null, and
 * every field starts empty, so the summary never contains the text of a null. The KnownType
 * attribute names a null subclass for serialization.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    /// <summary>
    /// KnownType registers InformacaoOticaPertoDtoNull with the data-contract serializer for this
    /// declared type.
    /// </summary>
    [KnownType(typeof(InformacaoOticaPertoDtoNull))]
    public class InformacaoOticaPertoDto
    {
        /// <summary>
        /// Values are free strings, so sign, decimal separator and range are not checked here.
        /// </summary>
        private string esferico = string.Empty;
        private string cilindrico = string.Empty;
        private string eixo = string.Empty;
        private string dnp = string.Empty;
        private string altura = string.Empty;
        private string adicao = string.Empty;

        public virtual string Esferico
        {
            get { return this.esferico; }
            set
            {
                // Every setter in this class rejects null; pass string.Empty to clear a value.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.esferico = value;
            }
        }

        public virtual string Cilindrico
        {
            get { return this.cilindrico; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.cilindrico = value;
            }
        }

        public virtual string Eixo
        {
            get { return this.eixo; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.eixo = value;
            }
        }

        public virtual string Dnp
        {
            get { return this.dnp; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.dnp = value;
            }
        }

        public virtual string Altura
        {
            get { return this.altura; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.altura = value;
            }
        }

        public virtual string Adicao
        {
            get { return this.adicao; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.adicao = value;
            }
        }

        /// <summary>
        /// E.g. "+1.00", "-0.50", "90", "32", "20", "+2.00" give "Esférico: +1.00  *Cilíndrico:
        /// -0.50  *Eixo: 90  *DNP: 32  *Altura: 20  *Adição: +2.00". Empty fields leave the labels
        /// in place.
        /// </summary>
        public string PertoToText
        {
            get
            {
                return string.Format("Esférico: {0}  " +
                    "*Cilíndrico: {1}  " +
                    "*Eixo: {2}  " +
                    "*DNP: {3}  " +
                    "*Altura: {4}  " +
                    "*Adição: {5}", this.Esferico, this.Cilindrico, this.Eixo, this.Dnp, this.Altura, this.Adicao);
            }
        }
    }
}
