/*
 * Models a D730 analytical line placed under a D700 header, holding ICMS amounts for one
 * CST/CFOP/rate grouping. The value getters add a message to the inherited Erros list when a
 * stored value breaks its rule, but always return a value. Layout reads each field in order, so
 * building the line runs the checks. The stored reduction is only emitted for CST 20, 70 or 90.
 * CFOP here has no check of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD
{
    /// <summary>
    /// Always reported as optional through Ocorrencia, and identified by the fixed REG code "D730".
    /// </summary>
    public class RegistroD730Default : Registro, IRegistroD730
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "D730"; }
        }

        private int _cstIcms;
        public virtual int CST_ICMS
        {
            get { return _cstIcms; }                                                      
            set { _cstIcms = value; }
        }

        public virtual int CFOP { get; set; }

        public virtual decimal? ALIQ_ICMS { get; set; }
        
        private decimal _vlOpr;
        public virtual decimal VL_OPR
        {            
            get
            {
                // A negative value is reported but still returned, so Layout writes it anyway.
                if (_vlOpr < 0)
                    Erros.Add("Campo Valor da operação inválido.");

                return _vlOpr;
            }
            set { _vlOpr = value; }
        }

        private decimal _vlBcIcms;
        public virtual decimal VL_BC_ICMS
        {           
            get
            {
                if (_vlBcIcms < 0)
                    Erros.Add("Campo Valor da base de cálculo do ICMS inválido.");

                return _vlBcIcms;
            }
            set { _vlBcIcms = value; }
        }

        private decimal _vlIcms;
        public virtual decimal VL_ICMS
        {            
            get
            {
                if (_vlIcms < 0)
                    Erros.Add("Campo Valor do ICMS inválido.");

                return _vlIcms;
            }
            set { _vlIcms = value; }
        }

        private decimal _vlRedBc;
        public virtual decimal VL_RED_BC
        {            
            get
            {
                // Reads the CST backing field, so the CST must be set before this value is read.
                switch (_cstIcms)
                {
                    case 20:
                    case 70:
                        // For CST 20 or 70 the reduction must be above zero. For example, a stored
                        // 0 gets a message and is returned as 0.
                        if (_vlRedBc <= 0)
                            Erros.Add("Campo Valor da redução da base de cálculo do ICMS inválido ou igual a zero.");
                        break;
                    case 90:
                        // For CST 90 a zero reduction is accepted and only a negative one is
                        // reported.
                        if (_vlRedBc < 0)
                            Erros.Add("Campo Valor da redução da base de cálculo do ICMS inválido.");
                        break;
                    default:
                        // Every other CST writes 0. For example, CST 00 with a stored 12.00
                        // returns 0 and adds no message.
                        return 0;
                }

                return _vlRedBc;
            }
            set { _vlRedBc = value; }
        }

        public virtual string COD_OBS { get; set; }

        public override string Layout()
        {
            return (string.Empty
                + REG.FormatarAlfanumericoSpedFiscal(4, true, true)
                + CST_ICMS.FormatarAlfanumericoSpedFiscal(3, Direcao.Esquerda, '0')
                + CFOP.FormatarAlfanumericoSpedFiscal(4)
                + ALIQ_ICMS.FormatarNumericoSpedFiscal(6, 2, true, true)
                + VL_OPR.FormatarNumericoSpedFiscal(0, 2, true)
                + VL_BC_ICMS.FormatarNumericoSpedFiscal(0, 2, true)
                + VL_ICMS.FormatarNumericoSpedFiscal(0, 2, true)
                + VL_RED_BC.FormatarNumericoSpedFiscal(0, 2, true)
                + COD_OBS.FormatarAlfanumericoSpedFiscal(6, true, true)
                + Formatos.Delimitador).Trim();
        }       
    }
}
