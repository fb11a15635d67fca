using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoA
{
    /// <summary>
    /// One A110 line of complementary information under an A100.
    /// </summary>
    public class RegistroA110Default : Registro, IRegistroA110
    {
        #region Fields

        private string _codInf;
        #endregion

        #region Builder

        #endregion

        #region Properties - Altere nos comentários e nos comentários do Record - Valide no construtor os campos obrigatórios

        /// <summary>
        /// 0 = Não observar erros no Registro, serão desprezados - Apenas para efeitos de documentação
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// Campo Descrição: Texto fixo contendo "A110"
        /// </summary>
        public override string REG
        {
            get { return "A110"; }
        }

        /// <summary>
        /// Código da observação do lançamento fiscal (campo 02 do Registro 0460).
        /// </summary>
        public virtual string COD_INF
        {
            get
            {
                // The check runs on each read, so repeated Layout calls repeat the message.
                if (string.IsNullOrWhiteSpace(_codInf))
                {
                    Erros.Add("Campo Código da informação complementar não foi informado.");
                }
                return _codInf;
            }
            set { _codInf = value; }
        }

        /// <summary>
        /// Texto livre.
        /// </summary>
        public virtual string TXT_COMPL { get; set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Método responsável por retornar o Layout do Registro
        /// </summary>
        public override string Layout()
        {
            // COD_INF is limited to 6 characters and TXT_COMPL to 255 by the width arguments.
            return (Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
            Formatos.FormatarAlfanumericoEfdContribuicoes(COD_INF, 6) +
            Formatos.FormatarAlfanumericoEfdContribuicoes(TXT_COMPL, 255) +
            Formatos.Delimitador).Trim();
        }

        #endregion
    }
}
