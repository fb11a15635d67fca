using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco9;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco9
{
    /// <summary>
    /// Closing record of block 9.
    /// </summary>
    public class Registro9990Default : Registro, IRegistro9990
    {
        #region Builder

        #endregion

        #region Properties - Altere nos comentários e nos comentários do Record - Valide no construtor os campos obrigatórios

        /// <summary>
        /// 0 = Não observar erros no Registro, serão desprezados - Apenas para efeitos de documentação
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        /// <summary>
        /// Campo Descrição: Texto fixo contendo "9990"
        /// </summary>
        public override string REG
        {
            get { return "9990"; }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Método responsável por retornar o Layout do Registro
        /// </summary>
        public override string Layout()
        {
            // "{0}" is a format placeholder for the block 9 line count and must be filled with
            // string.Format before output.
            return (Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes("{0}") +
                    Formatos.Delimitador).Trim();
        }

        #endregion

    }
}
