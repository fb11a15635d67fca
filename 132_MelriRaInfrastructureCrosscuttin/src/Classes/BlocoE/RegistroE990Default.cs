/*
 * Closes block E and is marked mandatory. Its reported line count is the stored value plus this
 * record's own Contador.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class RegistroE990Default : Registro, IRegistroE990
    {
        private int _qtdLinE;

        public override MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia => MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        public override string REG => "E990";

        public virtual int QTD_LIN_E
        {
            get
            {
                // Setting 10 makes the getter return 10 + Contador. The value set should therefore
                // exclude what Contador already counts.
                return _qtdLinE + Contador;
            }
            set
            {
                _qtdLinE = value;
            }
        }

        public override string Layout()
        {
            string linha = string.Empty;

            linha += Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true);
            // Uses the getter, so the written count already includes the added Contador.
            linha += Formatos.FormatarAlfanumericoSpedFiscal(QTD_LIN_E, 0);

            linha += Formatos.Delimitador;

            return linha.Trim();
        }
    }
}
