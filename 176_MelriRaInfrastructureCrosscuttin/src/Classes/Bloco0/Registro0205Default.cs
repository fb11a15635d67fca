/*
 * Models a 0205 record carrying an earlier item description and code with the DT_INI and DT_FIM
 * dates, and renders it as one delimited line. Registro0200Default keeps these in a list and adds
 * their Contador to its own.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    public class Registro0205Default
        : Registro, IRegistro0205
    {
        //propriedades
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "0205"; }
        }

        /// <summary>
        /// Unlike the 0200 text fields, no getter here adds a message to Erros when a value is
        /// blank.
        /// </summary>
        public virtual string DESCR_ANT_ITEM { get; set; }

        /// <summary>
        /// Non-nullable, so an unset date stays the DateTime default and is still passed to
        /// FormatarDataEfdContribuicoes.
        /// </summary>
        public virtual DateTime DT_INI { get; set; }

        public virtual DateTime DT_FIM { get; set; }

        public virtual string COD_ANT_ITEM { get; set; }

        //methods
        public override string Layout()
        {
            return
                (Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(DESCR_ANT_ITEM) +
                 Formatos.FormatarDataEfdContribuicoes(DT_INI) +
                 Formatos.FormatarDataEfdContribuicoes(DT_FIM) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(COD_ANT_ITEM, 60)

                 + Functions.Formatos.Delimitador).Trim();
        }

    }
}
