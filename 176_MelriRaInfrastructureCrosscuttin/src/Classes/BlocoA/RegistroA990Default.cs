using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoA
{
    /// <summary>
    /// Closing record of block A; its quantity adds this record's own Contador to the count set by
    /// the caller.
    /// </summary>
    public class RegistroA990Default : Registro, IRegistroA990
    {

        #region Fields

        private int _qtdLinA;

        #endregion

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
        /// Campo Descrição: Texto fixo contendo "A990"
        /// </summary>
        public override string REG
        {
            get { return "A990"; }
        }

        /// <summary>
        /// Quantidade total de linhas do Bloco A.
        /// </summary>
        public virtual int QTD_LIN_A
        {
            // The stored value is the count of the other block lines; adding Contador includes the
            // A990 line itself, e.g. 9 set gives 10 when Contador is 1.
            get { return _qtdLinA + Contador; }
            set { _qtdLinA = value; }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Método responsável por retornar o Layout do Registro.
        /// </summary>
        public override string Layout()
        {
            return (Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
            Formatos.FormatarNumericoEfdContribuicoes(QTD_LIN_A, 0) +
            Formatos.Delimitador).Trim();
        }

        #endregion

    }
}
