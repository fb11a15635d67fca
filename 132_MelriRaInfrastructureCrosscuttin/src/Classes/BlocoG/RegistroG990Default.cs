/*
 * Models the G990 register, whose Layout writes the code followed by the QTD_LIN_G count.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoG
{
    public class RegistroG990Default: Registro, IRegistroG990
    {
        private int _qtdLinG;
        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        public override string REG
        {
            get { return "G990"; }
        }

        public virtual int QTD_LIN_G
        {
            // The getter adds the register's own Contador to the stored value on every read, so a
            // stored 10 with a Contador of 1 reads as 11; the setter stores the value without that
            // addition.
            get { return _qtdLinG + Contador; }
            set { _qtdLinG = value; }
        }

        public override string Layout()
        {
            string bloco = string.Empty;
            bloco += REG.FormatarAlfanumericoSpedFiscal(4);
            bloco += QTD_LIN_G.FormatarAlfanumericoSpedFiscal(0);
            bloco += Formatos.Delimitador;
            return bloco.Trim();
        }
    }
}
