/*
 * Models one 1370 record that links a pump nozzle to an item code and to the tank it draws from,
 * with no children. Getters check on read and add messages to Erros. Layout reads the three fields
 * after REG to form one delimited line.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1370Default : Registro, IRegistro1370
    {
        #region Atributos
        private int _numBico;
        private string _codItem;
        private int _numTanque;
        #endregion

        #region Propriedades

        #region REG
        public override Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia => Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;
        public override string REG => RegistrosSped.Registro1370;

        #endregion

        #region NUM_BICO
        public virtual int NUM_BICO
        {
            set { _numBico = value; }
            get
            {
                // Here only exactly zero counts as not informed, so -1 passes this check. This
                // differs from 1320, where only negative values fail. NUM_TANQUE below follows the
                // same zero rule.
                if (_numBico.Equals(0))
                {
                    this.Erros.Add("Campo Bico ligado a bomba não foi informado.");
                }
                return _numBico;
            }
        }
        #endregion

        #region COD_ITEM
        public virtual string COD_ITEM
        {
            set { _codItem = value; }
            get
            {
                // Null, empty and whitespace-only codes all count as missing.
                if (string.IsNullOrWhiteSpace(_codItem))
                {
                    this.Erros.Add("Campo Código do item não foi informado.");
                }
                return _codItem;
            }
        }
        #endregion

        #region NUM_TANQUE
        public virtual int NUM_TANQUE
        {
            set { _numTanque = value; }
            get
            {
                if (_numTanque.Equals(0))
                {
                    this.Erros.Add("Campo Tanque onde foi armazenado o combustível não foi informado.");
                }
                return _numTanque;
            }
        }
        #endregion
        #endregion
        #region Metodos
        public override string Layout()
        {
            // Nozzle and tank numbers are passed with 3, like NUM_TANQUE in the 1310 record.
            // COD_ITEM is passed with 60 and true.
            string conteudo = string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(NUM_BICO,3) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_ITEM, 60, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(NUM_TANQUE,3) +
                Formatos.Delimitador;

            return conteudo.Trim();
        }
        #endregion
    }
}
