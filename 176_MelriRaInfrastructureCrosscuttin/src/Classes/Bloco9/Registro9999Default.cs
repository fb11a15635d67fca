/*
 * Builds the template for the file-closing record. Layout emits the fixed "9999" tag, a single
 * "{0}" placeholder and the delimiter, and leaves the value for the caller to substitute.
 * Bloco9Default creates this instance in its constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco9;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco9
{
    /// <summary>
    /// Ocorrencia is not overridden here, so its value comes from Registro.
    /// </summary>
    public class Registro9999Default : Registro, IRegistro9999
    {
        #region Builder

        #endregion

        #region Properties - Altere nos comentários e nos comentários do Record - Valide no construtor os campos obrigatórios

        /// <summary>
        /// Campo Descrição: Texto fixo contendo "9999"
        /// </summary>
        public override string REG
        {
            get { return "9999"; }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Método responsável por retornar o Layout do Registro
        /// </summary>
        public override string Layout()
        {
            // Unlike Registro9900Default, there is only one placeholder, so filling the template
            // takes exactly one argument.
            return (Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes("{0}") +
                    Formatos.Delimitador).Trim();
        }

        #endregion

    }
}
