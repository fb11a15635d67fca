/*
 * Builds one C490 line of the SPED Fiscal file, in which each getter checks its value, adds a
 * message to Erros when the value breaks a rule, and returns the value anyway. Layout reads every
 * property in field order, so the checks run while the line is built, and each further read adds
 * the same messages again. CST_ICMS drives the rate, base and ICMS getters: codes 30, 40, 41, 50
 * and 60 force them to zero, codes 51 and 90 pass the stored value unchecked, and any other code
 * must carry a nonzero value. Set CST_ICMS before reading those three properties.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    /// <summary>
    /// Registro C490Default: Registro Analítico do Resumo Diário
    /// </summary>
    public class RegistroC490Default : Registro, IRegistroC490
    {
        private decimal _vlOpr;
        private decimal _vlBcIcms;
        private decimal _vlIcms;
        /// <summary>
        /// Only backing store read by the rate, base and ICMS getters to choose their case.
        /// </summary>
        private int _cstIcms;
        /// <summary>
        /// Nullable so the rate can be left empty; a null value is not flagged in any case.
        /// </summary>
        private decimal? _aliqIcms;
        private int _cfop;

        /// <summary>
        /// Tipo de ocorrência
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        /// <summary>
        /// Texto fixo contendo "C490".
        /// </summary>
        public override string REG => "C490";

        /// <summary>
        /// Código da situação tributária, em conformidade com a tabela indicada no item 4.3.1.
        /// </summary>
        public virtual int CST_ICMS
        {
            // No check here; an unlisted code only changes which branch the three dependent
            // getters take.
            get => _cstIcms;
            set => _cstIcms = value;
        }

        /// <summary>
        /// CFOP, em conformidade com a tabela indicada no item 4.2.2.
        /// </summary>
        public virtual int CFOP
        {
            get
            {
                // The int is turned into invariant digits and only the first one is checked: 5102
                // passes, 1102 fails, and 0 or a negative value fails because its first character
                // is "0" or "-".
                if (_cfop.ToString(CultureInfo.InvariantCulture).Substring(0, 1) != "5")
                    Erros.Add("Campo Cfop inválido.");
                return _cfop;
            }
            set => _cfop = value;
        }

        /// <summary>
        /// Alíquota do ICMS.
        /// </summary>
        public virtual decimal? ALIQ_ICMS
        {
            get
            {
                // With CST 40 the getter returns 0 even if a rate of 18 was set, so the stored
                // value is ignored.
                switch (_cstIcms)
                {
                    case 30:
                    case 40:
                    case 41:
                    case 50:
                    case 60:
                        return new decimal?(0);
                    default:
                        // Codes 51 and 90 accept any stored rate, including 0 or null, without a
                        // message.
                        switch (_cstIcms)
                        {
                            case 51:
                            case 90:
                                return _aliqIcms;
                            default:
                                // Lifted comparison: null is not equal to 0, so a missing rate
                                // gives no message here, while a rate of exactly 0 does.
                                if (_aliqIcms == 0)
                                    Erros.Add("Campo Alíquota de ICMS inválido.");
                                return _aliqIcms;
                        }
                }
            }
            set => _aliqIcms = value;
        }

        /// <summary>
        /// Valor da operação correspondente ao CFOP e alíquota do ICMS.
        /// </summary>
        public virtual decimal VL_OPR
        {
            get
            {
                // Zero is accepted; only a negative operation value is flagged.
                if (_vlOpr < 0)
                {
                    Erros.Add("Campo Valor da operação inválido.");
                }
                return _vlOpr;
            }
            set => _vlOpr = value;
        }

        /// <summary>
        /// Parcela correspondente ao "Valor da base de cálculo do ICMS" referente à combinação CST_ICMS / CFOP / Alíquota do ICMS
        /// </summary>
        public virtual decimal VL_BC_ICMS
        {
            get
            {
                // Same code table as ALIQ_ICMS, so the rate, base and ICMS always agree on which
                // codes zero them out.
                switch (_cstIcms)
                {
                    case 30:
                    case 40:
                    case 41:
                    case 50:
                    case 60:
                        return decimal.Zero;
                    default:
                        switch (_cstIcms)
                        {
                            case 51:
                            case 90:
                                return _vlBcIcms;
                            default:
                                // With CST 0 and a base of 0 a message is added and 0 is still
                                // returned.
                                if (_vlBcIcms == decimal.Zero)
                                    Erros.Add("Campo Valor da base de cálculo do ICMS inválido.");
                                return _vlBcIcms;
                        }
                }
            }
            set => _vlBcIcms = value;
        }

        /// <summary>
        /// Parcela correspondente ao "Valor do ICMS" referente à combinação CST_ICMS / CFOP / Alíquota do ICMS
        /// </summary>
        public virtual decimal VL_ICMS
        {
            get
            {
                // Mirrors VL_BC_ICMS: forced zero, unchecked pass-through, or a message when a
                // taxed code has zero ICMS.
                switch (_cstIcms)
                {
                    case 30:
                    case 40:
                    case 41:
                    case 50:
                    case 60:
                        return decimal.Zero;
                    default:
                        switch (_cstIcms)
                        {
                            case 51:
                            case 90:
                                return _vlIcms;
                            default:
                                if (_vlIcms == decimal.Zero)
                                    Erros.Add("Campo Valor do ICMS inválido.");
                                return _vlIcms;
                        }
                }
            }
            set => _vlIcms = value;
        }

        /// <summary>
        /// Código da observação do lançamento fiscal.
        /// </summary>
        public virtual string COD_OBS { get; set; }

        /// <summary>
        /// Escreve o Layout
        /// </summary>
        /// <returns></returns>
        public override string Layout()
        {
            // CST is written with width 3 and '0' padding on the left, and the rate uses width 6
            // with 2 decimals; the assembled text is trimmed before it is returned.
            return (string.Empty +
                   Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal(CST_ICMS, 3, Direcao.Esquerda, '0') +
                   Formatos.FormatarAlfanumericoSpedFiscal(CFOP, 4) +
                   Formatos.FormatarNumericoSpedFiscal(ALIQ_ICMS, 6, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_OPR, 0, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS, 0, 2, true) +
                   Formatos.FormatarNumericoSpedFiscal(VL_ICMS, 0, 2, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal(COD_OBS, 6, true) +
                   Formatos.Delimitador).Trim();
        }
    }
}
