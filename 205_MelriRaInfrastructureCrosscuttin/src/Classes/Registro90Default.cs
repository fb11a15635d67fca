/*
 * Builds the leading part of the fixed-width text line for a Sintegra type 90 record. Reading
 * Cgcmf validates it and appends a message to the inherited Erros list on failure.
 * TipoASerTotalizado, TotalDeRegistros and NumeroDeRegistrosTipo90 are not read by Layout.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro90Default : Registro, IRegistro90
    {
        #region Atributos

        private string _cgcmf;

        #endregion

        #region Prorpiedades

        public override string REG
        {
            get { return "90"; }
        }

        public string Cgcmf
        {
            get
            {
                if (ValidadorCPFCNPJ.ValidarCpfCnpj(_cgcmf) == false)
                    Erros.Add(@"Campo CGC/MF inválido.");

                return _cgcmf;
            }
            set { _cgcmf = value; }
        }

        public string InscricaoEstadual { get; set; }
        public string TipoASerTotalizado { get; set; }
        public Int32 TotalDeRegistros { get; set; }
        public Int32 NumeroDeRegistrosTipo90 { get; set; }

        #endregion

        #region Override

        public override string Layout()
        {
            // Returns the type, the 14-position Cgcmf and the 14-position InscricaoEstadual,
            // followed by the literal text {0}{1}. The result is therefore a composite-format
            // template still waiting for two values, not a finished line.
            return string.Empty + Formatos.FormatarNumericoSintegra(REG, 2, true) +
                   Formatos.FormatarNumericoSintegra(Cgcmf, 14, true) +
                   Formatos.FormatarAlfanumericoSintegra(InscricaoEstadual, 14, true) +
                   "{0}{1}";
        }

        #endregion
    }
}
