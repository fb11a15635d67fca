/*
 * Models the D990 closing record of block D, which reports the block's line count. The count is a
 * value set from outside plus this record's own Contador. Layout writes it after the register
 * code.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoD
{
    public class RegistroD990Default : Registro, IRegistroD990
    {
        /// <summary>
        /// Holds the count set by the caller. It does not include this record.
        /// </summary>
        private int _qtdLinD;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "D990"; }
        }

        public virtual int QTD_LIN_D
        {
            // The getter adds this record's Contador to the stored value on each read, so setting
            // 10 with a Contador of 1 reads back as 11.
            get { return _qtdLinD + Contador; }
            set { _qtdLinD = value; }
        }

        public override string Layout()
        {
            return (string.Empty
                   + Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4)
                   + Formatos.FormatarNumericoEfdContribuicoes(QTD_LIN_D)
                   + Formatos.Delimitador)
                .Trim();
        }
    }
}
