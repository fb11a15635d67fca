/*
 * Closes block F with its line total: the value set by BlocoFDefault plus this record's own
 * Contador, which Layout writes after REG.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoF;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoF
{
    public class RegistroF990Default : Registro, IRegistroF990
    {
        /// <summary>
        /// Holds the count assigned from outside, which excludes F990 itself.
        /// </summary>
        private int _qtdLinF;

        #region Implementation of IRegistro

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "F990"; }
        }

        #endregion

        #region Implementation of IRegistroF990

        public virtual int QTD_LIN_F
        {
            // The getter adds Contador on every read. For example, a stored 7 and a Contador of 1
            // yield 8, and setting that result back would add Contador twice.
            get { return _qtdLinF + Contador; }
            set { _qtdLinF = value; }
        }

        #endregion

        #region Overrides of Registro

        public override string Layout()
        {
            var layout = string.Empty +
                         REG.FormatarAlfanumericoEfdContribuicoes(4) +
                         QTD_LIN_F.FormatarNumericoEfdContribuicoes(0) +
                         Formatos.Delimitador;

            return layout.Trim();
        }

        #endregion
    }
}
