/*
 * Models one stock item for XML serialization. Each value lives in a typed property marked
 * [XmlIgnore], and a paired [XmlElement] property computes the text that is actually written. The
 * written text is shaped in a few ways: descriptions go through RemoverAcentos, blank codes become
 * empty strings, decimals get a fixed number of places, and enums become fixed Portuguese labels.
 * When reading, the string setters parse back into the typed properties where they can. The
 * setters of the derived-only elements (SituacaoTributaria, IsArredondado, Ippt, SituacaoEstoque)
 * discard their input.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioEstoque
{
    public class ProdutoEstoque
    {
        /// <summary>
        /// Backing fields hold the typed values. Every XML text below is recomputed from them on
        /// each read, and nothing formatted is stored.
        /// </summary>
        private string _Descricao;
        private string _CodigoGTIN;
        private string _CodigoCEST;
        private string _CodigoNCMSH;
        private string _CodigoProprio;
        private decimal _Quantidade;
        private decimal _QuantidadeTotalAquisicao;
        private string _Unidade;
        private decimal _ValorUnitario;
        private decimal _ValorTotalAquisicao;
        private decimal _ValorTotalICMSDebitoFornecedor;
        private decimal _ValorBaseCalculoICMSST;
        private decimal _ValorTotalICMSST;
        private Tributacao _SituacaoTributaria;
        private decimal _Aliquota;
        private Iat _Iat;
        private Ippt _Ippt;

        [XmlIgnore]
        public string Descricao {
            get
            {
                return _Descricao;
            }
            set
            {
                _Descricao = value;
            }
        }
        /// <summary>
        /// The element text is recomputed from Descricao through RemoverAcentos on every read. The
        /// setter stores the incoming text unchanged, so writing and then reading need not give
        /// back the same string.
        /// </summary>
        [XmlElement("Descricao")]
        public string DescricaoReadOnly
        {
            get
            {
                return Descricao.RemoverAcentos(false);
            }
            set
            {
                Descricao = value;
            }
        }
        [XmlIgnore]
        public string CodigoGTIN {
            get
            {
                return _CodigoGTIN;
            }
            set
            {
                _CodigoGTIN = value;
            }
        }

        /// <summary>
        /// XmlSerializer omits the element for a null string. Mapping null or whitespace-only
        /// values (for example "   ") to string.Empty keeps an empty CodigoGTIN element in the
        /// output instead.
        /// </summary>
        [XmlElement("CodigoGTIN")]
        public string CodigoGTINReadOnly
        {
            get
            {
                return (CodigoGTIN.IsNullOrWhiteSpace() ? string.Empty : CodigoGTIN);
            }
            set
            {
                CodigoGTIN = value;
            }
        }

        [XmlIgnore]
        public string CodigoCEST {
            get
            {
                return _CodigoCEST;
            }
            set
            {
                _CodigoCEST = value;
            }
        }
        /// <summary>
        /// Same rule as CodigoGTINReadOnly: null or blank CodigoCEST is written as an empty element
        /// rather than left out.
        /// </summary>
        [XmlElement("CodigoCEST")]
        public string CodigoCESTReadOnly
        {
            get
            {
                return (CodigoCEST.IsNullOrWhiteSpace() ? string.Empty : CodigoCEST);
            }
            set
            {
                CodigoCEST = value;
            }
        }
        /// <summary>
        /// Has no [XmlIgnore] and no wrapper, so XmlSerializer writes it directly under its own
        /// name, and a null value drops the element entirely.
        /// </summary>
        public string CodigoNCMSH {
            get
            {
                return _CodigoNCMSH;
            }
            set
            {
                _CodigoNCMSH = value;
            }
        }
        /// <summary>
        /// Serialized directly like CodigoNCMSH, with no blank-to-empty mapping.
        /// </summary>
        public string CodigoProprio {
            get
            {
                return _CodigoProprio;
            }
            set
            {
                _CodigoProprio = value;
            }
        }
        [XmlIgnore]
        public decimal Quantidade {
            get
            {
                return _Quantidade;
            }
            set
            {
                _Quantidade = value;
            }
        }
        /// <summary>
        /// Writes only the magnitude with three decimals: -2.5 becomes "2.500". The sign is carried
        /// separately by SituacaoEstoque. ToString and TryParse both use the current culture, so
        /// the decimal separator follows the thread's culture on both sides.
        /// </summary>
        [XmlElement("Quantidade")]
        public string QuantidadeReadOnly
        {
            get
            {
                var quantidade = (decimal)0;

                if (Quantidade >= 0)
                {
                    quantidade = Quantidade;
                }
                else
                {
                    quantidade = (Quantidade * -1);
                }

                return quantidade.ToString("F3");
            }
            set
            {
                decimal temp;
                // Text that fails to parse leaves Quantidade at its previous value. The text the
                // getter produces has no sign, so it parses back to the magnitude.
                if (decimal.TryParse(value, out temp))
                    Quantidade = temp;
            }
        }
        [XmlIgnore]
        public decimal QuantidadeTotalAquisicao {
            get
            {
                return _QuantidadeTotalAquisicao;
            }
            set
            {
                _QuantidadeTotalAquisicao = value;
            }
        }
        /// <summary>
        /// Same absolute-value, three-decimal formatting as QuantidadeReadOnly. A negative total is
        /// written unsigned, and SituacaoEstoque looks only at Quantidade, not at this value.
        /// </summary>
        [XmlElement("QuantidadeTotalAquisicao")]
        public string QuantidadeTotalAquisicaoReadOnly
        {
            get
            {
                var quantidade = (decimal)0;

                if (QuantidadeTotalAquisicao >= 0)
                {
                    quantidade = QuantidadeTotalAquisicao;
                }
                else
                {
                    quantidade = (QuantidadeTotalAquisicao * -1);
                }

                return quantidade.ToString("F3");
            }
            set
            {
                decimal temp;
                if (decimal.TryParse(value, out temp))
                    QuantidadeTotalAquisicao = temp;
            }
        }
        /// <summary>
        /// Written directly under its own name; a null value omits the element.
        /// </summary>
        public string Unidade {
            get
            {
                return _Unidade;
            }
            set
            {
                _Unidade = value;
            }
        }
        [XmlIgnore]
        public decimal ValorUnitario {
            get
            {
                return _ValorUnitario;
            }
            set
            {
                _ValorUnitario = value;
            }
        }
        /// <summary>
        /// Unlike the quantities, the sign is kept here, and three decimals are used: 1.23456 is
        /// written as "1.235".
        /// </summary>
        [XmlElement("ValorUnitario")]
        public string ValorUnitarioReadOnly
        {
            get
            {
                return ValorUnitario.ToString("F3");
            }
            set
            {
                decimal temp;
                if (decimal.TryParse(value, out temp))
                    ValorUnitario = temp;
            }
        }
        [XmlIgnore]
        public decimal ValorTotalAquisicao {
            get
            {
                return _ValorTotalAquisicao;
            }
            set
            {
                _ValorTotalAquisicao = value;
            }
        }
        /// <summary>
        /// Two decimals with the sign kept: 10.5 becomes "10.50". An unparsable value on read keeps
        /// the old one.
        /// </summary>
        [XmlElement("ValorTotalAquisicao")]
        public string ValorTotalAquisicaoReadOnly
        {
            get
            {
                return ValorTotalAquisicao.ToString("F2");
            }
            set
            {
                decimal temp;
                if (decimal.TryParse(value, out temp))
                    ValorTotalAquisicao = temp;
            }
        }

        [XmlIgnore]
        public decimal ValorTotalICMSDebitoFornecedor {
            get
            {
                return _ValorTotalICMSDebitoFornecedor;
            }
            set
            {
                _ValorTotalICMSDebitoFornecedor = value;
            }
        }
        /// <summary>
        /// Same two-decimal, signed formatting and parse-or-keep setter as
        /// ValorTotalAquisicaoReadOnly.
        /// </summary>
        [XmlElement("ValorTotalICMSDebitoFornecedor")]
        public string ValorTotalICMSDebitoFornecedorReadOnly
        {
            get
            {
                return ValorTotalICMSDebitoFornecedor.ToString("F2");
            }
            set
            {
                decimal temp;
                if (decimal.TryParse(value, out temp))
                    ValorTotalICMSDebitoFornecedor = temp;
            }
        }
        [XmlIgnore]
        public decimal ValorBaseCalculoICMSST {
            get
            {
                return _ValorBaseCalculoICMSST;
            }
            set
            {
                _ValorBaseCalculoICMSST = value;
            }
        }
        /// <summary>
        /// Same two-decimal, signed formatting and parse-or-keep setter as
        /// ValorTotalAquisicaoReadOnly.
        /// </summary>
        [XmlElement("ValorBaseCalculoICMSST")]
        public string ValorBaseCalculoICMSSTReadOnly
        {
            get
            {
                return ValorBaseCalculoICMSST.ToString("F2");
            }
            set
            {
                decimal temp;
                if (decimal.TryParse(value, out temp))
                    ValorBaseCalculoICMSST = temp;
            }
        }
        [XmlIgnore]
        public decimal ValorTotalICMSST {
            get
            {
                return _ValorTotalICMSST;
            }
            set
            {
                _ValorTotalICMSST = value;
            }
        }
        /// <summary>
        /// Same two-decimal, signed formatting and parse-or-keep setter as
        /// ValorTotalAquisicaoReadOnly.
        /// </summary>
        [XmlElement("ValorTotalICMSST")]
        public string ValorTotalICMSSTReadOnly
        {
            get
            {
                return ValorTotalICMSST.ToString("F2");
            }
            set
            {
                decimal temp;
                if (decimal.TryParse(value, out temp))
                    ValorTotalICMSST = temp;
            }
        }
        [XmlIgnore]
        public Tributacao SituacaoTributaria {
            get
            {
                return _SituacaoTributaria;
            }
            set
            {
                _SituacaoTributaria = value;
            }
        }
        /// <summary>
        /// Collapses Tributacao into five labels. Both substitution cases share one label, as do
        /// both non-taxed cases. Every value not listed, such as Suspensao or Outros, falls to the
        /// default and is written as "Isento".
        /// </summary>
        [XmlElement("SituacaoTributaria")]
        public string SituacaoTributariaReadOnly
        {
            get
            {
                switch (SituacaoTributaria)
                {
                    case Tributacao.TributadoIntegralmente:
                        return "Tributado pelo ICMS";
                    case Tributacao.SubstituicaoTributaria:
                    case Tributacao.SubstituicaoTributariaIntermediaria:
                        return "Substituicao tributaria";
                    case Tributacao.NaoTributado:
                    case Tributacao.NaoIncidenciaTributaria:
                        return "Nao tributado";
                    case Tributacao.TributadoIssqn:
                        return "Tributado pelo ISSQN";
                    default:
                        return "Isento";
                }
            }
            // XmlSerializer only handles properties with a public setter, so this one exists but
            // ignores input. SituacaoTributaria is therefore never restored from XML.
            set
            {

            }
        }
        [XmlIgnore]
        public decimal Aliquota {
            get
            {
                return _Aliquota;
            }
            set
            {
                _Aliquota = value;
            }
        }
        /// <summary>
        /// For the listed situations the element is written empty rather than omitted. Any other
        /// situation, including TributadoIntegralmente and TributadoIssqn, prints Aliquota with two
        /// decimals: 18 becomes "18.00". Even for an empty element, the setter still parses
        /// whatever text arrives; empty text fails to parse and leaves Aliquota unchanged.
        /// </summary>
        [XmlElement("Aliquota")]
        public string AliquotaReadOnly
        {
            get
            {
                var aliquota = (decimal)0;

                switch (SituacaoTributaria)
                {
                    case Tributacao.SubstituicaoTributaria:
                    case Tributacao.SubstituicaoTributariaIntermediaria:
                    case Tributacao.Isento:
                    case Tributacao.IsentoIssqn:
                    case Tributacao.NaoTributado:
                    case Tributacao.NaoIncidenciaTributaria:
                    case Tributacao.SubstituicaoTributariaIssqn:
                    case Tributacao.NaoTributadoIssqn:
                    case Tributacao.Suspensao:
                    case Tributacao.Diferimento:
                    case Tributacao.CobradoAnteriormente:
                    case Tributacao.Outros:
                        return string.Empty;
                }

                // Reached only when the switch did not return, meaning the situation carries a
                // rate.
                aliquota = Aliquota;

                return aliquota.ToString("F2");
            }
            set
            {
                decimal temp;
                if (decimal.TryParse(value, out temp))
                    Aliquota = temp;
            }
        }
        [XmlIgnore]
        public Iat Iat {
            get
            {
                return _Iat;
            }
            set
            {
                _Iat = value;
            }
        }
        /// <summary>
        /// True only when Iat equals Iat.Arredondar, and false for every other Iat value.
        /// XmlSerializer writes it as "true" or "false".
        /// </summary>
        [XmlElement("IsArredondado")]
        public bool IsArredondadoReadOnly
        {
            get
            {
                return (Iat == Iat.Arredondar);
            }
            // Empty setter kept so the serializer includes the element; incoming values do not
            // change Iat.
            set
            {

            }
        }
        [XmlIgnore]
        public Ippt Ippt {
            get
            {
                return _Ippt;
            }
            set
            {
                _Ippt = value;
            }
        }
        /// <summary>
        /// Only Ippt.Terceiros gives "Terceiros"; any other Ippt value is written as "Proprio".
        /// </summary>
        [XmlElement("Ippt")]
        public string IpptReadOnly
        {
            get
            {
                return (Ippt == Ippt.Terceiros ? "Terceiros" : "Proprio");
            }
            // Empty setter kept so the serializer includes the element; the Ippt property is not
            // restored from XML.
            set
            {

            }
        }
        /// <summary>
        /// Derived from the sign of Quantidade, with zero counting as "Positivo". Together with the
        /// unsigned Quantidade text it describes the full value: -4 is written as Quantidade
        /// "4.000" and SituacaoEstoque "Negativo".
        /// </summary>
        [XmlElement("SituacaoEstoque")]
        public string SituacaoEstoqueReadOnly
        {
            get
            {
                return (Quantidade >= 0 ? "Positivo" : "Negativo");
            }
            // Ignores input; reading this element back does not change Quantidade's sign.
            set
            {

            }
        }
    }
}
