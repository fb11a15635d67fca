/*
 * Represents an E200 record: a state code and a period, with optional E210 and E250 children.
 * Layout writes only the record's own four fields. Contador adds the children's counts, so block
 * totals include them. Each child is created by its own Criar method, which replaces any child
 * that was set earlier.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class RegistroE200Default : Registro, IRegistroE200
    {
        /// <summary>
        /// Backing fields exist so that the DT_FIN getter can compare the two dates.
        /// </summary>
        private DateTime _dtFin;

        private DateTime _dtIni;

        public override MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia => MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;

        public override string REG => "E200";

        public string UF { get; set; }

        public DateTime DT_INI
        {
            get
            {
                return _dtIni;
            }
            set
            {
                _dtIni = value;
            }
        }

        public DateTime DT_FIN
        {
            get
            {
                // Every read of DT_FIN adds another message to Erros when DT_INI is earlier than
                // DT_FIN. This includes the read inside Layout, so calling Layout repeatedly adds
                // the same message again.
                if (_dtIni < _dtFin)
                {
                    base.Erros.Add("Campo Data de emissão inicial não pode ser menor que a data de emissão final.");
                }

                return _dtFin;
            }
            set
            {
                _dtFin = value;
            }
        }

        public IRegistroE210 RegistroE210 { get; set; }

        public void CriarRegistroE210()
        {
            // Replaces any existing E210. A new object starts with default values.
            RegistroE210 = new RegistroE210Default();
        }

        public IRegistroE250 RegistroE250 { get; set; }

        public void CriarRegistroE250()
        {
            RegistroE250 = new RegistroE250Default();
        }


        public override string Layout()
        {
            string linha = string.Empty;

            linha += MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true);
            linha += MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarAlfanumericoSpedFiscal(UF, 2, true, true);
            linha += MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarDataSpedFiscal(DT_INI);
            linha += MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.FormatarDataSpedFiscal(DT_FIN);

            linha += MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types.Formatos.Delimitador;

            return linha.Trim();
        }

        /// <summary>
        /// A null child contributes 0. For example, if E210 reports 1 and E250 is null, the total
        /// is base.Contador + 1.
        /// </summary>
        public override int Contador => base.Contador
            + (RegistroE210 == null ? 0 : RegistroE210.Contador)
            + (RegistroE250 == null ? 0 : RegistroE250.Contador);
    }
}
