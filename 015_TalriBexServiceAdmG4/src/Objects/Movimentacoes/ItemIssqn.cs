/*
 * Builds one service line's ISSQN data from a service item, an NFC-e sale item or an ECF service
 * item, plus the municipality code where the service occurs, which the caller supplies. The tax
 * type arrives as text and is matched against the enum descriptions. The base percentage, base
 * value, rate and tax value are converted to decimals. The parameterless constructor yields an
 * exempt item with every amount and the municipality code left at 0.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
    public class ItemIssqn
    {
        /// <summary>
        /// Only the tax type is set here, so amounts and municipality stay at their zero defaults.
        /// </summary>
        public ItemIssqn()
        {
            TipoTributario = TributacaoIssqn.Isenta;
        }
        public ItemIssqn(IteServico iteServico, int codigoMunicipioOcorrencia)
        {
            SetarTipoTributario(iteServico.TipoIssqn);
            PercentualBaseCalculo = iteServico.Issqn_Base.ToDecimal();
            ValorBaseCalculo = iteServico.Valor_Total.ToDecimal();
            Percentual = iteServico.Issqn_Aliq.ToDecimal();
            Valor = iteServico.Tot_Issqn.ToDecimal();
            CodigoMunicipioOcorrencia = codigoMunicipioOcorrencia;
        }

        public ItemIssqn(IteVendas_Nfce iteVendaNfce, int codigoMunicipioOcorrencia)
        {
            SetarTipoTributario(iteVendaNfce.Tipo_Issqn);
            PercentualBaseCalculo = iteVendaNfce.Issqn_Base.ToDecimal();
            // NFC-e items use the line's Total as the base value; the other sources use
            // Valor_Total.
            ValorBaseCalculo = iteVendaNfce.Total.ToDecimal();
            Percentual = iteVendaNfce.Issqn.ToDecimal();
            Valor = iteVendaNfce.Tot_Issqn.ToDecimal();
            CodigoMunicipioOcorrencia = codigoMunicipioOcorrencia;
        }

        public ItemIssqn(IteServico_Ecf iteServicoEcf, int codigoMunicipioOcorrencia)
        {
            SetarTipoTributario(iteServicoEcf.TipoIssqn);
            PercentualBaseCalculo = iteServicoEcf.Issqn_Base.ToDecimal();
            ValorBaseCalculo = iteServicoEcf.Valor_Total.ToDecimal();
            Percentual = iteServicoEcf.Issqn_Aliq.ToDecimal();
            Valor = iteServicoEcf.Tot_Issqn.ToDecimal();
            CodigoMunicipioOcorrencia = codigoMunicipioOcorrencia;
        }

        /// <summary>
        /// Compares the text with the descriptions of Normal, Retida and Substituta in that order,
        /// using exact, case-sensitive string equality. Any other text, including null, results in
        /// Isenta.
        /// </summary>
        private void SetarTipoTributario(string tipoIssqn)
        {
            if (tipoIssqn == TributacaoIssqn.Normal.GetDescriptionEnum())
            {
                TipoTributario = TributacaoIssqn.Normal;
            }
            else if (tipoIssqn == TributacaoIssqn.Retida.GetDescriptionEnum())
            {
                TipoTributario = TributacaoIssqn.Retida;
            }
            else if (tipoIssqn == TributacaoIssqn.Substituta.GetDescriptionEnum())
            {
                TipoTributario = TributacaoIssqn.Substituta;
            }
            else
            {
                TipoTributario = TributacaoIssqn.Isenta;
            }
        }

        /// <summary>
        /// Always set by one of the constructors. The private setter is assigned only through
        /// SetarTipoTributario or the parameterless constructor.
        /// </summary>
        public TributacaoIssqn TipoTributario { get; private set; }
        public decimal PercentualBaseCalculo { get; private set; }
        public decimal ValorBaseCalculo { get; private set; }
        public decimal Percentual { get; private set; }
        public decimal Valor { get; private set; }
        public int CodigoMunicipioOcorrencia { get; private set; }
    }
}
