using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    /// <summary>
    /// Conversion of a commercial unit into the stock unit, conditional. Only UNID_CONV is
    /// validated.
    /// </summary>
    public class Registro0220Default : Registro, IRegistro0220
    {
        #region Propriedades

        /// <summary>
        ///     Ocorrencia do Registro
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        /// <summary>
        ///     Identificação do Registro Bloco
        /// </summary>
        public override string REG => "0220";

        /// <summary>
        ///     Unidade comercial a ser convertida na unidade de estoque
        /// </summary>
        private string _unidConv;

        public virtual string UNID_CONV
        {
            get
            {
                // The error is added on each read, so it repeats if Layout is built more than
                // once.
                if (string.IsNullOrWhiteSpace(_unidConv))
                    Erros.Add("Campo Unidade comercial a ser convertida na unidade de estoque não foi informado.");
                return _unidConv;
            }
            set { _unidConv = value; }
        }

        /// <summary>
        ///     Fator de conversão
        /// </summary>
        public virtual decimal FAT_CONV { get; set; }

        /// <summary>
        ///     Código de barra
        /// </summary>
        public virtual string COD_BARRA { get; set; }

        /// <summary>
        ///     Layout
        /// </summary>
        public override string Layout()
        {
            // FAT_CONV is written with width 15 and 6 decimals. A zero factor is written without
            // any error. COD_BARRA here gets no length filter, unlike in 0200.
            return (string.Empty + REG.FormatarAlfanumericoSpedFiscal(4) + UNID_CONV.FormatarAlfanumericoSpedFiscal(6) + FAT_CONV.FormatarNumericoSpedFiscal(15, 6)
                   + COD_BARRA.FormatarAlfanumericoSpedFiscal(255) + Formatos.Delimitador).Trim();
        }

        #endregion
    }
}
