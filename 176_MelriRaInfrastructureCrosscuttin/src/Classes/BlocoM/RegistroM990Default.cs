/*
 * Closes block M with a line total made of an externally assigned count plus this record's own
 * Contador, which Layout writes after REG.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoM
{
    public class RegistroM990Default : Registro, IRegistroM990
    {
        /// <summary>
        /// Holds the assigned count, which excludes M990 itself.
        /// </summary>
        private int _qtdLinM;

        #region Implementation of IRegistro

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "M990"; }
        }

        #endregion

        #region Implementation of IRegistroM990

        public virtual int QTD_LIN_M
        {
            // Summed on each read. For example, 10 assigned and a Contador of 1 report 11, and
            // writing that back would yield 12.
            get { return _qtdLinM + Contador; }
            set { _qtdLinM = value; }
        }

        #endregion

        #region Overrides of Registro

        public override string Layout()
        {
            var layout = string.Empty +
                         REG.FormatarAlfanumericoEfdContribuicoes(4) +
                         QTD_LIN_M.FormatarNumericoEfdContribuicoes(0) +
                         Formatos.Delimitador;

            return layout.Trim();
        }

        #endregion
    }
}
