using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    /// <summary>
    /// Asset use record. It has no validation, so all three fields may be written empty.
    /// </summary>
    public class Registro0305Default : Registro, IRegistro0305
    {
        #region Propriedades

        /// <summary>
        ///     Ocorrencia do Registro
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        /// <summary>
        ///     Identificação do Registro Bloco
        /// </summary>
        public override string REG => "0305";

        /// <summary>
        ///     Código do centro de custo
        /// </summary>
        public string COD_CCUS { get; set; }

        /// <summary>
        ///     Função
        /// </summary>
        public string FUNC { get; set; }

        /// <summary>
        ///     Vida útil do bem.
        /// </summary>
        public string VIDA_UTIL { get; set; }

        /// <summary>
        ///     Layout
        /// </summary>
        public override string Layout()
        {
            // VIDA_UTIL is a string written with width 3, so the value is not checked as a number.
            return (string.Empty + REG.FormatarAlfanumericoSpedFiscal(4) 
            + COD_CCUS.FormatarAlfanumericoSpedFiscal(60) + FUNC.FormatarAlfanumericoSpedFiscal(60)
            + VIDA_UTIL.FormatarAlfanumericoSpedFiscal(3) + Formatos.Delimitador).Trim();
        }

        #endregion
    }
}
