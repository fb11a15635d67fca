using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoI;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoI
{
    public class RegistroI990Default : Registro, IRegistroI990
    {
        /// <summary>
        /// Stores only the externally assigned count.
        /// </summary>
        private int _qtdLinI;

        #region Implementation of IRegistro

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "I990"; }
        }

        #endregion

        #region Implementation of IRegistroI990

        public virtual int QTD_LIN_I
        {
            // Computed on every read. For example, an assigned 2 and a Contador of 1 report 3, so
            // a value that is read and set back grows by Contador.
            get { return _qtdLinI + Contador; }
            set { _qtdLinI = value; }
        }

        #endregion

        #region Overrides of Registro

        public override string Layout()
        {
            var layout = string.Empty +
                         REG.FormatarAlfanumericoEfdContribuicoes(4) +
                         QTD_LIN_I.FormatarNumericoEfdContribuicoes(0) +
                         Formatos.Delimitador;

            return layout.Trim();
        }

        #endregion
    }
}
