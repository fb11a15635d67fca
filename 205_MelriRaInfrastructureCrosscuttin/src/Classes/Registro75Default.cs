/*
 * Builds the type 75 line of a Sintegra file, describing one product or service code over the
 * period from DataInicial to DataFinal. Data enters through setters or the copying constructor,
 * and Layout reads it into fixed-width fields. Both dates are validated on read and append to the
 * inherited Erros list when unset. Two of the written values are not stored but derived on each
 * read from stored percentages.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro75Default : Registro, IRegistro75
    {
        public Registro75Default()
            : base()
        {
        }

        /// <summary>
        /// Only the two percentages are copied. The derived reduction and substitution properties
        /// have no setter and follow from them.
        /// </summary>
        public Registro75Default(IRegistro75 registro75) :
            base()
        {
            DataInicial = registro75.DataInicial;
            DataFinal = registro75.DataFinal;
            CodigoDoProdutoOuServico = registro75.CodigoDoProdutoOuServico;
            CodigoNcm = registro75.CodigoNcm;
            Descricao = registro75.Descricao;
            UnidadeDeMedidaDeComercializacao = registro75.UnidadeDeMedidaDeComercializacao;
            AliquotaDoIpi = registro75.AliquotaDoIpi;
            AliquotaDoIcms = registro75.AliquotaDoIcms;
            PercentualReducaoBaseCalculoIcms = registro75.PercentualReducaoBaseCalculoIcms;
            PercentualBaseCalculoIcmsSubstituicaoTributaria = registro75.PercentualBaseCalculoIcmsSubstituicaoTributaria;
            CodigoDeBarra = registro75.CodigoDeBarra;
            Id = registro75.Id;
        }

        #region Propriedades

        /// <summary>
        /// Record type code, written as the first field of the line.
        /// </summary>
        public override string REG
        {
            get
            {
                return "75";
            }
        }

        private DateTime _dataInicial;
        public DateTime DataInicial
        {
            // Both dates use the same unset test against DateTime.MinValue, comparing only the
            // date part, and each returns its value even when flagged.
            get
            {
                if (_dataInicial.Date == DateTime.MinValue.Date)
                {
                    Erros.Add("Campo Data inicial não foi informado.");
                }

                return _dataInicial;
            }
            set
            {
                _dataInicial = value;
            }
        }

        private DateTime _dataFinal;
        public DateTime DataFinal
        {
            get
            {
                if (_dataFinal.Date == DateTime.MinValue.Date)
                {
                    Erros.Add("Campo Data final não foi informado.");
                }

                return _dataFinal;
            }
            set
            {
                _dataFinal = value;
            }
        }

        public string CodigoDoProdutoOuServico { get; set; }

        public string CodigoNcm { get; set; }

        public string Descricao { get; set; }

        public string UnidadeDeMedidaDeComercializacao { get; set; }

        public Decimal AliquotaDoIpi { get; set; }

        public Decimal AliquotaDoIcms { get; set; }

        /// <summary>
        /// Turns the stored reduction percentage into its complement to 100, the value Layout
        /// writes. Example: 40 gives 60, and 100 gives 0. A stored 0 takes the explicit branch and
        /// also gives 0 rather than 100.
        /// </summary>
        public Decimal ReducaoDaBaseDeCalculoDoIcms { get
            {
                if (PercentualReducaoBaseCalculoIcms != Decimal.Zero)
                {
                    return 100 - PercentualReducaoBaseCalculoIcms;
                }
                
                return Decimal.Zero;
            }
        }

        public Decimal PercentualReducaoBaseCalculoIcms { get; set; }

        /// <summary>
        /// Same complement rule as the ICMS reduction: 30 gives 70, and 0 stays 0.
        /// </summary>
        public Decimal BaseDeCalculoDoIcmsDeSubstituicaoTributaria { get
            {
                if (PercentualBaseCalculoIcmsSubstituicaoTributaria != Decimal.Zero)
                {
                    return 100 - PercentualBaseCalculoIcmsSubstituicaoTributaria;
                }

                return Decimal.Zero;
            }
        }

        public Decimal PercentualBaseCalculoIcmsSubstituicaoTributaria { get; set; }

        public string CodigoDeBarra { get; set; }

        public string Id { get; set; }
        
        #endregion

        /// <summary>
        /// The product code goes through HelperString.CopiarTextoDaDireitaParaEsquerda with 14, as
        /// in Registro74. Descricao takes 53 positions. The IPI rate, ICMS rate and reduction keep
        /// 2 decimals in widths 5, 4 and 5. The last two numeric fields come from the derived
        /// properties, not the stored percentages.
        /// </summary>
        public override string Layout()
        {
            return String.Empty +

                    Formatos.FormatarNumericoSintegra( REG, 2, true ) +

                    Formatos.FormatarDataSintegra( DataInicial ) +
                    
                    Formatos.FormatarDataSintegra( DataFinal ) +

                    Formatos.FormatarAlfanumericoSintegra( HelperString.CopiarTextoDaDireitaParaEsquerda( CodigoDoProdutoOuServico, 14 ), 14 ) +

                    Formatos.FormatarNumericoSintegra( CodigoNcm, 8, true ) +

                    Formatos.FormatarAlfanumericoSintegra( Descricao, 53, true ) +

                    Formatos.FormatarAlfanumericoSintegra( UnidadeDeMedidaDeComercializacao, 6, true ) +

                    Formatos.FormatarNumericoSintegra( AliquotaDoIpi, 5, 2, true ) +

                    Formatos.FormatarNumericoSintegra( AliquotaDoIcms, 4, 2, true ) +

                    Formatos.FormatarNumericoSintegra( ReducaoDaBaseDeCalculoDoIcms, 5, 2, true ) +

                    Formatos.FormatarNumericoSintegra( BaseDeCalculoDoIcmsDeSubstituicaoTributaria, 13, 2, true );
        }
    }
}
