/*
 * Represents the block 1 closing record, whose only field is the line count QTD_LIN_1, computed
 * from an assigned value plus this record's own Contador.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco1
{
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco1;
    
    public class Registro1990Default : NetFramework.File.Registro, IRegistro1990
    {
        #region Classe com campos privados

        /// <summary>
        /// Holds only the assigned part of the count; the getter adds Contador on top of it.
        /// </summary>
        private int _qtdLin1;

        #endregion

        #region Base Members

        #region Ocorrencia

        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        #endregion
        
        #region REG

        public override string REG
        {
            get { return "1990"; }
        }

        #endregion

        #region Layout

        public override string Layout()
        {
            var layout =
                string.Empty +
                Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true) +
                Formatos.FormatarNumericoEfdContribuicoes(QTD_LIN_1, 0) +
                Formatos.Delimitador;

            return layout.Trim();
        }

        #endregion

        #endregion

        #region IRegistro1990 Members

        #region QTD_LIN_1

        public virtual int QTD_LIN_1 
        {
            get
            {
                // Reading does not give back what was assigned: if 5 is set and Contador is 1, it
                // reads 6, so writing the read value back adds Contador a second time.
                return
                    _qtdLin1 +             //Armazena a quantidade de linhas do bloco 1 no arquivo
                    Contador;
            }
            set
            {
                _qtdLin1 = value;
            }
        }

        #endregion

        #endregion
    }
}
