/*
 * Models the E100 register, which carries a start and end date and at most one E110 child. Layout
 * writes the code and both dates. Contador includes the E110's count once that child has been
 * created.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class RegistroE100Default: Registro, IRegistroE100
    {
        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        public override string REG => "E100";

        private DateTime _dtIni;

        public DateTime DT_INI
        {
            get { return _dtIni; }
            set { _dtIni = value; }
        }

        private DateTime _dtFin;

        public DateTime DT_FIN
        {
            get
            {
                // The check runs on every read of DT_FIN, including the read in Layout, so each
                // read where the start is earlier than the end calls Erros.Add again.
                if (_dtIni < _dtFin)
                {
                    Erros.Add("Campo Data de emissão inicial não pode ser menor que a data de emissão final.");
                }

                return _dtFin;
            }
            set { _dtFin = value; }
        }

        public IRegistroE110 RegistroE110 { get; set; }

        /// <summary>
        /// Replaces any existing E110, dropping it and its children.
        /// </summary>
        public void CriarRegistroE110()
        {
            RegistroE110 = new RegistroE110Default();
        }

        public override string Layout()
        {
            string bloco = string.Empty;
            bloco += REG.FormatarAlfanumericoSpedFiscal(4);
            bloco += DT_INI.FormatarDataSpedFiscal();
            bloco += DT_FIN.FormatarDataSpedFiscal();
            bloco += Formatos.Delimitador;
            return bloco.Trim();
        }

        /// <summary>
        /// Before CriarRegistroE110 runs, the missing child adds 0.
        /// </summary>
        public override int Contador => base.Contador + (RegistroE110?.Contador ?? 0);
    }
}
