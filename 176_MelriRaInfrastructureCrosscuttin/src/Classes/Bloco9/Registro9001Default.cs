using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco9;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco9
{
    /// <summary>
    /// Opening record of block 9.
    /// </summary>
    public class Registro9001Default : Registro, IRegistro9001
    {
        #region Builder

        #endregion

        #region Properties - Altere nos comentários e nos comentários do Record - Valide no construtor os campos obrigatórios

        /// <summary>
        /// Identificador da existência ou não de registros no bloco
        /// Valores válidos: [0] Bloco com dados informados; [1] Bloco sem dados informados.
        /// </summary>
        public virtual IndicadorDeMovimento IND_MOV
        {
            // Always reports a block with data, since block 9 always holds at least its closing
            // records.
            get { return IndicadorDeMovimento.BlocoComDadosInformados; }
        }

        /// <summary>
        /// 0 = Não observar erros no Registro, serão desprezados - Apenas para efeitos de documentação
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        /// <summary>
        /// Campo Descrição: Texto fixo contendo "9001"
        /// </summary>
        public override string REG
        {
            get { return "9001"; }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Método responsável por retornar o Layout do Registro
        /// </summary>
        public override string Layout()
        {
            // The enum is converted with the invariant culture so the digit does not depend on the
            // thread's culture.
            return (Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                    Formatos.FormatarNumericoEfdContribuicoes(((int)IND_MOV).ToString(CultureInfo.InvariantCulture), 1) +
                    Formatos.Delimitador).Trim();
        }

        #endregion

    }
}
