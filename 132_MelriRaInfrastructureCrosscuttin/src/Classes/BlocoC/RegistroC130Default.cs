/*
 * Holds service and withholding amounts for a C130 record and writes them as one delimited line
 * through Layout. The two required amounts are non-nullable decimals whose getters log a message
 * into Erros when negative. The other five amounts are nullable and unchecked.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC130Default : Registro, IRegistroC130
    {
        private decimal _vlServNt;
        private decimal _vlBcIssqn;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "C130"; }
        }

        public virtual decimal VL_SERV_NT
        {
            get
            {
                // Zero passes; only a negative value is reported, and it is still returned and
                // written.
                if (_vlServNt < 0)
                    Erros.Add("Campo Valor dos serviços sob não-incidência ou não-tributados pelo ICMS inválido.");

                return _vlServNt;
            }
            set { _vlServNt = value; }
        }

        public virtual decimal VL_BC_ISSQN
        {
            get
            {
                // Follows the same rule as VL_SERV_NT: a negative amount logs a message but is not
                // altered.
                if (_vlBcIssqn < 0)
                    Erros.Add("Campo Valor da base de cálculo do ISSQN inválido.");

                return _vlBcIssqn;
            }
            set { _vlBcIssqn = value; }
        }

        public virtual decimal? VL_ISSQN { get; set; }

        public virtual decimal? VL_BC_IRRF { get; set; }

        public virtual decimal? VL_IRRF { get; set; }

        public virtual decimal? VL_BC_PREV { get; set; }

        public virtual decimal? VL_PREV { get; set; }

        public override string Layout()
        {
            // Every amount is passed with 0 and 2 as its next arguments. The two required amounts
            // omit the final true argument that the five nullable ones receive.
            var registro =
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true) +
                Formatos.FormatarNumericoSpedFiscal(VL_SERV_NT, 0, 2, true) +
                Formatos.FormatarNumericoSpedFiscal(VL_BC_ISSQN, 0, 2, true) +
                Formatos.FormatarNumericoSpedFiscal(VL_ISSQN, 0, 2, true, true) +
                Formatos.FormatarNumericoSpedFiscal(VL_BC_IRRF, 0, 2, true, true) +
                Formatos.FormatarNumericoSpedFiscal(VL_IRRF, 0, 2, true, true) +
                Formatos.FormatarNumericoSpedFiscal(VL_BC_PREV, 0, 2, true, true) +
                Formatos.FormatarNumericoSpedFiscal(VL_PREV, 0, 2, true, true);

            return (registro + Formatos.Delimitador).Trim();
        }
    }
}
