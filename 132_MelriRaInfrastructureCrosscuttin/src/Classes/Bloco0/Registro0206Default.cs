using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    /// <summary>
    /// Fuel code of an item, optional record. COD_COMB is still reported as an error when it is
    /// empty.
    /// </summary>
    public class Registro0206Default : Registro, IRegistro0206
    {
        #region Propriedades

        /// <summary>
        ///     Ocorrencia do Registro
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        /// <summary>
        ///     Identificação do Registro Bloco
        ///     ATENÇÃO: Este registro somente deverá ser utilizado por empresa cujo item seja combustíveis.
        /// </summary>
        public override string REG => "0206";

        /// <summary>
        ///     Código do combustível
        /// </summary>
        private string _codComb;

        public string COD_COMB
        {
            get
            {
                // The check runs on every read, so every Layout call adds to Erros again while the
                // code is empty.
                if (string.IsNullOrWhiteSpace(_codComb))
                    Erros.Add("Campo Código do combustível não foi informado.");
                return _codComb;
            }
            set { _codComb = value; }
        }

        /// <summary>
        ///     Layout
        /// </summary>
        public override string Layout()
        {
            // The code is formatted to width 255 and the line is trimmed of outer spaces after the
            // delimiter is added.
            return (string.Empty + REG.FormatarAlfanumericoSpedFiscal(4) + COD_COMB.FormatarAlfanumericoSpedFiscal(255)
                   + Formatos.Delimitador).Trim();
        }

        #endregion
    }
}
