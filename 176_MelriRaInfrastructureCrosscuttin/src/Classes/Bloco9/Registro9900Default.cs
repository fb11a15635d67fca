/*
 * Builds the line template for the Bloco 9 record that lists the file's records. Layout returns
 * the fixed "9900" tag, then two placeholder fields and the delimiter. A later step must
 * substitute {0} and {1} before the line is final. Bloco9Default creates one instance in its
 * constructor.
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
    /// Ocorrencia is not overridden here, unlike Registro9001Default, so its value comes from
    /// Registro.
    /// </summary>
    public class Registro9900Default : Registro, IRegistro9900
    {
        #region Builder

        #endregion

        #region Properties - Altere nos comentários e nos comentários do Record - Valide no construtor os campos obrigatórios

        /// <summary>
        /// Campo Descrição: Texto fixo contendo "9900"
        /// </summary>
        public override string REG
        {
            get { return "9900"; }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Método responsável por retornar o Layout do Registro
        /// </summary>
        public override string Layout()
        {
            // "{0}" and "{1}" go through the formatter as literal text, so the argument order
            // matters to whoever fills them.
            return (Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes("{0}") +
                    Formatos.FormatarAlfanumericoEfdContribuicoes("{1}") +
                    Formatos.Delimitador).Trim();
        }

        #endregion

    }
}
