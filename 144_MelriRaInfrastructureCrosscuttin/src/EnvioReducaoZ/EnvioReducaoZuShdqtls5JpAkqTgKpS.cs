/*
 * Describes one product line of a Z reduction for XML serialization. Each value is stored in a
 * typed property marked XmlIgnore. A matching string property whose name ends in ReadOnly carries
 * the element name and is what the serializer sees. Those string getters shape the output: accents
 * are removed from the description, blank codes are replaced, the quantity is written unsigned
 * with three decimals, and money values are written with two. Their setters put incoming text back
 * into the typed properties, and text that does not parse is ignored.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ
{
    /// <summary>
    /// Extends ProdutoServicoReducaoZ, which declares no members, so every serialized value comes
    /// from this class.
    /// </summary>
    public class ProdutoReducaoZ : ProdutoServicoReducaoZ
    {
        private string descricao;

        private string codigoGTIN;

        private string codigoCEST;

        /// <summary>
        /// Serialized as-is under its own name, with no string conversion; a null value produces no
        /// element.
        /// </summary>
        public string CodigoNCMSH { get; set; }

        private string codigoProprio;

        private decimal quantidade;

        private string unidade;

        private decimal valorDesconto;

        private decimal valorAcrescimo;

        private decimal valorCancelamento;

        private decimal valorTotalLiquido;

        [XmlIgnore]
        public string Descricao
        {
            get
            {
                return this.descricao;
            }
            set
            {
                this.descricao = value;
            }
        }

        /// <summary>
        /// The setter stores text unchanged, but the getter strips accents, so a write-then-read
        /// round trip can change the description.
        /// </summary>
        [XmlElement("Descricao")]
        public string DescricaoReadOnly
        {
            get
            {
                return HelperString.RemoverAcentos(this.Descricao, false);
            }
            set
            {
                this.Descricao = value;
            }
        }

        [XmlIgnore]
        public string CodigoGTIN
        {
            get
            {
                return this.codigoGTIN;
            }
            set
            {
                this.codigoGTIN = value;
            }
        }

        [XmlElement("CodigoGTIN")]
        public string CodigoGTINReadOnly
        {
            get
            {
                // Null or whitespace codes become an empty string, so the element is still written
                // instead of being omitted as a null string would be.
                if (!string.IsNullOrWhiteSpace(this.CodigoGTIN))
                {
                    return this.CodigoGTIN;
                }
                return string.Empty;
            }
            set
            {
                this.CodigoGTIN = value;
            }
        }

        [XmlIgnore]
        public string CodigoCEST
        {
            get
            {
                return this.codigoCEST;
            }
            set
            {
                this.codigoCEST = value;
            }
        }

        /// <summary>
        /// Follows the same blank-to-empty rule as CodigoGTINReadOnly.
        /// </summary>
        [XmlElement("CodigoCEST")]
        public string CodigoCESTReadOnly
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.CodigoCEST))
                {
                    return this.CodigoCEST;
                }
                return string.Empty;
            }
            set
            {
                this.CodigoCEST = value;
            }
        }

        [XmlIgnore]
        public string CodigoProprio
        {
            get
            {
                return this.codigoProprio;
            }
            set
            {
                this.codigoProprio = value;
            }
        }

        [XmlElement("CodigoProprio")]
        public string CodigoProprioReadOnly
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.CodigoProprio))
                {
                    return this.CodigoProprio;
                }
                // Unlike the other codes, a missing own code is written as the literal SemCodigo,
                // so this element is never empty.
                return "SemCodigo";
            }
            set
            {
                this.CodigoProprio = value;
            }
        }

        [XmlIgnore]
        public decimal Quantidade
        {
            get
            {
                return this.quantidade;
            }
            set
            {
                this.quantidade = value;
            }
        }

        [XmlElement("Quantidade")]
        public string QuantidadeReadOnly
        {
            get
            {
                decimal result = this.Quantidade;
                // Negative quantities are written as their absolute value: -2.5 becomes 2.500.
                // Reading the XML back therefore loses the sign.
                if (this.Quantidade < decimal.Zero)
                {
                    result = this.Quantidade * decimal.MinusOne;
                }
                // F3 always gives three decimals and uses the current culture's decimal separator,
                // which the TryParse in the setter also relies on.
                return result.ToString("F3");
            }
            set
            {
                decimal result = default(decimal);
                // Unparsable text leaves the previous quantity unchanged.
                if (decimal.TryParse(value, out result))
                {
                    this.Quantidade = result;
                }
            }
        }

        /// <summary>
        /// Serialized directly with no XmlIgnore pair, so a null unit is omitted rather than
        /// replaced.
        /// </summary>
        public string Unidade
        {
            get
            {
                return this.unidade;
            }
            set
            {
                this.unidade = value;
            }
        }

        /// <summary>
        /// The four money values keep their sign, unlike Quantidade, and reach the XML only through
        /// the two-decimal string properties below.
        /// </summary>
        [XmlIgnore]
        public decimal ValorDesconto
        {
            get
            {
                return this.valorDesconto;
            }
            set
            {
                this.valorDesconto = value;
            }
        }

        [XmlIgnore]
        public decimal ValorAcrescimo
        {
            get
            {
                return this.valorAcrescimo;
            }
            set
            {
                this.valorAcrescimo = value;
            }
        }

        [XmlIgnore]
        public decimal ValorCancelamento
        {
            get
            {
                return this.valorCancelamento;
            }
            set
            {
                this.valorCancelamento = value;
            }
        }

        [XmlIgnore]
        public decimal ValorTotalLiquido
        {
            get
            {
                return this.valorTotalLiquido;
            }
            set
            {
                this.valorTotalLiquido = value;
            }
        }

        [XmlElement("ValorDesconto")]
        public string ValorDescontoReadOnly
        {
            get
            {
                // Always two decimals: a discount of 1.5 is written as 1.50, with the separator of
                // the current culture.
                return this.ValorDesconto.ToString("F2");
            }
            set
            {
                // Each money setter keeps the old value when the text does not parse, so malformed
                // input leaves zero on a new object.
                decimal result = default(decimal);
                if (decimal.TryParse(value, out result))
                {
                    this.ValorDesconto = result;
                }
            }
        }

        [XmlElement("ValorAcrescimo")]
        public string ValorAcrescimoReadOnly
        {
            get
            {
                return this.ValorAcrescimo.ToString("F2");
            }
            set
            {
                decimal result = default(decimal);
                if (decimal.TryParse(value, out result))
                {
                    this.ValorAcrescimo = result;
                }
            }
        }

        [XmlElement("ValorCancelamento")]
        public string ValorCancelamentoReadOnly
        {
            get
            {
                return this.ValorCancelamento.ToString("F2");
            }
            set
            {
                decimal result = default(decimal);
                if (decimal.TryParse(value, out result))
                {
                    this.ValorCancelamento = result;
                }
            }
        }

        [XmlElement("ValorTotalLiquido")]
        public string ValorTotalLiquidoReadOnly
        {
            get
            {
                return this.ValorTotalLiquido.ToString("F2");
            }
            set
            {
                decimal result = default(decimal);
                if (decimal.TryParse(value, out result))
                {
                    this.ValorTotalLiquido = result;
                }
            }
        }
    }

    /// <summary>
    /// Base with no members; ProdutoReducaoZ inherits no state or behaviour from it.
    /// </summary>
    public abstract class ProdutoServicoReducaoZ
    {
    }
}
