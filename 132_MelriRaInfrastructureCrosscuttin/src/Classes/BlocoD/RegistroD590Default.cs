/*
 * Holds one D590 record of ICMS values under a D500, checks them as they are read, and writes them
 * as one delimited line. Validated getters append a message to Erros on each read and still return
 * the stored value. VL_RED_BC is the exception, because its result depends on CST_ICMS. Layout
 * reads every field once, in output order.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD
{
    public class RegistroD590Default : Registro, IRegistroD590
    {
        private int _cstIcms;
        private decimal _vlOpr;
        private decimal _vlRedBc;
        private decimal _vlBcIcms;
        private decimal _vlIcms;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "D590"; }
        }

        /// <summary>
        /// The stored code is also what VL_RED_BC branches on, so changing it changes what that
        /// property returns and whether it reports an error.
        /// </summary>
        public virtual int CST_ICMS
        {
            get { return _cstIcms; }
            set { _cstIcms = value; }
        }

        public virtual int CFOP { get; set; }

        public virtual decimal? ALIQ_ICMS { get; set; }

        /// <summary>
        /// Only negative values add an error, and zero passes. VL_BC_ICMS and VL_ICMS follow the
        /// same rule with their own messages.
        /// </summary>
        public virtual decimal VL_OPR
        {
            get
            {
                if (_vlOpr < 0M)
                    Erros.Add("Campo Valor da operação inválido.");

                return _vlOpr;
            }
            set { _vlOpr = value; }
        }

        public virtual decimal VL_BC_ICMS
        {
            get
            {
                if (_vlBcIcms < 0M)
                    Erros.Add("Campo Valor da base de cálculo do ICMS inválido.");

                return _vlBcIcms;
            }
            set { _vlBcIcms = value; }
        }

        public virtual decimal VL_ICMS
        {
            get
            {
                if (_vlIcms < 0M)
                    Erros.Add("Campo Valor do ICMS inválido.");

                return _vlIcms;
            }
            set { _vlIcms = value; }
        }

        /// <summary>
        /// These two values have no check at all.
        /// </summary>
        public virtual decimal VL_BC_ICMS_UF { get; set; }

        public virtual decimal VL_ICMS_UF { get; set; }

        /// <summary>
        /// Branches on the stored CST code. Codes 20 and 70 require a reduction above zero, 90
        /// allows zero but not negatives, and every other code returns 0 whatever was set. For
        /// example, CST 40 with a stored 150.00 returns 0 with no error. CST 20 with a stored 0
        /// adds an error and returns 0.
        /// </summary>
        public virtual decimal VL_RED_BC
        {
            get
            {
                switch (_cstIcms)
                {
                    case 20:
                    case 70: //20-Tributação com redução de base de cálculo 70-Com redução de base de cálculo e cobrança do ICMS por substituição tributária
                        if (_vlRedBc <= 0M)
                            Erros.Add(
                                "Campo Valor da redução da base de cálculo do ICMS inválido ou igual a zero.");
                        break;
                    case 90: //Outras
                        if (_vlRedBc < 0M)
                            Erros.Add(
                                "Campo Valor da redução da base de cálculo do ICMS inválido.");
                        break;
                    default:
                        return 0M;
                }

                return _vlRedBc;
            }
            set { _vlRedBc = value; }
        }

        public virtual string COD_OBS { get; set; }

        /// <summary>
        /// CST_ICMS is passed with width 3 and '0' fill, and ALIQ_ICMS with 6 and 2. VL_RED_BC is
        /// read after the other amounts, so its error, if any, is added after theirs.
        /// </summary>
        public override string Layout()
        {
            var registroD590 = string.Empty + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) + Formatos.FormatarAlfanumericoSpedFiscal(CST_ICMS, 3, Direcao.Esquerda, '0') + Formatos.FormatarAlfanumericoSpedFiscal(CFOP, 4) + Formatos.FormatarNumericoSpedFiscal(ALIQ_ICMS, 6, 2) + Formatos.FormatarNumericoSpedFiscal(VL_OPR) + Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS) + Formatos.FormatarNumericoSpedFiscal(VL_ICMS) + Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS_UF) + Formatos.FormatarNumericoSpedFiscal(VL_ICMS_UF) + Formatos.FormatarNumericoSpedFiscal(VL_RED_BC) + Formatos.FormatarAlfanumericoSpedFiscal(COD_OBS, 6) + Formatos.Delimitador;
            return registroD590.Trim();
        }
    }
}
