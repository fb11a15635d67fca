/*
 * Models one D190 line for the fiscal file, holding ICMS figures for one CST/CFOP/rate grouping.
 * The value getters check the stored field each time they are read and add a message to the
 * inherited Erros list instead of throwing. Layout reads every property in a fixed field order and
 * joins the formatted pieces, so building the line is also what runs the checks and fills Erros.
 * The stored reduction value is only emitted for CST 20 or 70.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD
{
    /// <summary>
    /// Always reported as optional through Ocorrencia, and identified by the fixed REG code "D190".
    /// </summary>
    public class RegistroD190Default : Registro, IRegistroD190
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "D190"; }
        }

        private decimal _vlOpr;
        public virtual decimal VL_OPR
        {
            get
            {
                // A negative value is reported but still returned, so Layout writes it anyway.
                // Zero passes.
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
                // Reads the CST backing field directly, so the CST must be set before this value
                // is read. For example, with CST 40 and a stored 15.50, the getter returns 0 and
                // nothing is reported.
                switch (_cstIcms)
                {
                    case 20:
                    case 70:
                        // For CST 20 or 70 a reduction of zero or less is reported and then
                        // returned as stored.
                        if (_vlRedBc <= 0)
                            Erros.Add("Campo Valor da redução da base de cálculo do ICMS inválido ou igual a zero.");
                        break;
                    default:
                        return 0;
                }

                return _vlRedBc;
            }
            set { _vlRedBc = value; }
        }

        private int _cstIcms;
        public virtual int CST_ICMS
        {
            get { return _cstIcms; }                                                      
            set { _cstIcms = value; }
        }

        private int _cfop;
        public virtual int CFOP
        {
            get
            {
                // Only a positive four-digit code is checked. Other values, such as 0 or 123, are
                // returned with no message.
                if (_cfop.ToStringOrEmpty() != "" && (_cfop > 0) && (_cfop.ToStringOrEmpty().Length == 4))
                {
                    var ultimosDigitos = _cfop.ToString().Substring((_cfop.ToString().Length - 2), 2);
                    // Looks at the last two digits. For 5100 they are "00" and 5150 gives "50", so
                    // both are reported, while 5102 passes.
                    if (ultimosDigitos == "00" || ultimosDigitos == "50")
                    {
                        Erros.Add("Campo Cfop inválido.");
                    }
                }

                return _cfop;
            }
            set { _cfop = value; }                                                               
        }

        public virtual decimal? ALIQ_ICMS { get; set; }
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
