/*
 * Holds one service entry for XML serialization, deriving from ProdutoServicoReducaoZ. Each raw
 * value sits in an [XmlIgnore] property, and a paired string property carries the XML element
 * name. That string property formats the value when the serializer writes and parses it back when
 * the serializer reads. Getters shape the output while setters store input as given, so writing
 * and then reading a value may not return the same text.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ
{
    public class ServicoReducaoZ : ProdutoServicoReducaoZ
    {
        [XmlIgnore]
        public string Descricao { get; set; }

        [XmlElement("Descricao")]
        public string DescricaoReadOnly
        {
            get
            {
                // Output goes through RemoverAcentos, but the setter keeps the incoming text
                // unchanged, so Descricao holds exactly what was read.
                return Descricao.RemoverAcentos();
            }
            set
            {
                Descricao = value;
            }
        }

        [XmlIgnore]
        public string CodigoProprio { get; set; }

        [XmlElement("CodigoProprio")]
        public string CodigoProprioReadOnly
        {
            get
            {
                // Null, empty or whitespace-only codes serialize as the literal SemCodigo; reading
                // that element back stores SemCodigo itself, not an empty code.
                return String.IsNullOrWhiteSpace(CodigoProprio) ? "SemCodigo" : CodigoProprio;
            }
            set
            {
                CodigoProprio = value;
            }
        }

        [XmlIgnore]
        public decimal Quantidade { get; set; }
        
        [XmlElement("Quantidade")]
        public string QuantidadeReadOnly
        {
            get
            {
                // Negative quantities are written as their magnitude with three decimals, so -2.5
                // becomes 2.500 and 4 becomes 4.000; the sign is lost on output.
                decimal quantidade = 0;

                if (Quantidade < 0)
                {
                    quantidade = Quantidade * (-1);
                }
                else
                {
                    quantidade = Quantidade;
                }

                return quantidade.ToString("F3");
            }
            set
            {
                decimal quantidade;

                // TryParse uses the current culture, as ToString does; text that fails to parse
                // leaves the previous Quantidade in place instead of throwing.
                if (decimal.TryParse(value, out quantidade))
                {
                    this.Quantidade = quantidade;
                }
            }
        }
    
        /// <summary>
        /// There is no [XmlIgnore] pair here, so Unidade is serialized directly under its own name.
        /// </summary>
        public string Unidade { get; set; }
        
        [XmlIgnore]
        public decimal ValorDesconto { get; set; }
        
        [XmlIgnore]
        public decimal ValorAcrescimo { get; set; }
        
        [XmlIgnore]
        public decimal ValorCancelamento { get; set; }
        
        [XmlIgnore]
        public decimal ValorTotalLiquido { get; set; }

        [XmlElement("ValorDesconto")]
        public string ValorDescontoReadOnly
        {
            get
            {
                // Two decimals with the sign kept, so 12.5 becomes 12.50 and -3 becomes -3.00,
                // unlike the absolute Quantidade.
                return ValorDesconto.ToString("F2");
            }
            set
            {
                decimal valorDesconto;

                // As with the other setters, unparseable text is ignored and the current value
                // stays.
                if(decimal.TryParse(value, out valorDesconto))
                {
                    this.ValorDesconto = valorDesconto;
                }
            }
        }

        [XmlElement("ValorAcrescimo")]
        public string ValorAcrescimoReadOnly
        {
            get
            {
                return ValorAcrescimo.ToString("F2");
            }
            set
            {
                decimal valorAcrescimo;

                if (decimal.TryParse(value, out valorAcrescimo))
                {
                    this.ValorAcrescimo = valorAcrescimo;
                }
            }
        }

        [XmlElement("ValorCancelamento")]
        public string ValorCancelamentoReadOnly
        {
            get
            {
                return ValorCancelamento.ToString("F2");
            }
            set
            {
                decimal valorCancelamento;

                if (decimal.TryParse(value, out valorCancelamento))
                {
                    this.ValorCancelamento = valorCancelamento;
                }
            }
        }

        [XmlElement("ValorTotalLiquido")]
        public string ValorTotalLiquidoReadOnly
        {
            get
            {
                return ValorTotalLiquido.ToString("F2");
            }
            set
            {
                decimal valorTotalLiquido;

                if (decimal.TryParse(value, out valorTotalLiquido))
                {
                    this.ValorTotalLiquido = valorTotalLiquido;
                }
            }
        }
    }
}
