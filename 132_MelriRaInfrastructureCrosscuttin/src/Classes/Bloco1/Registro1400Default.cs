/*
 * Models one 1400 record, holding an item code, a municipality code and a value, with no children.
 * Getters check when read and add messages to Erros, and Layout reads the three fields in order to
 * build one delimited line.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1400Default : Registro, IRegistro1400
    {
        #region Atributos
        private string _codItemIpm;
        private int? _mun;
        private decimal _valor;
        #endregion

        #region Propriedades

        #region REG
        public override Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia => Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;
        public override string REG => RegistrosSped.Registro1400;

        #endregion

        #region COD_ITEM_IPM
        public virtual string COD_ITEM_IPM
        {
            set { _codItemIpm = value; }
            get
            {
                if (string.IsNullOrWhiteSpace(_codItemIpm))
                {
                    this.Erros.Add("Campo Código do item IPM não foi informado.");
                }
                return _codItemIpm;
            }
        }
        #endregion

        #region MUN
        public virtual int? MUN
        {
            set { _mun = value; }
            get
            {
                // Because _mun is a nullable int, _mun == 0 is false when _mun is null. So only an
                // explicit 0 adds the message; an unset null passes and is handed to the formatter
                // as null.
                if (_mun == 0)
                {
                    this.Erros.Add("Campo Código do município não foi informado.");
                }
                return _mun;
            }
        }
        #endregion

        #region VALOR
        public virtual decimal VALOR
        {
            set { _valor = value; }
            get
            {
                // Zero is accepted, while a value such as -0.01 adds the message.
                if (_valor<0)
                {
                    this.Erros.Add("Campo Valor não informado.");
                }
                return _valor;
            }
        }
        #endregion
        #endregion
        #region Metodos
        public override string Layout()
        {
            // VALOR is passed with (0, 2), the same pattern used for the totals in 1601, rather
            // than the (0, 3) used for the litre fields.
            string conteudo = string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_ITEM_IPM, 60, true) +
                Formatos.FormatarNumericoSpedFiscal(MUN, 7) +
                Formatos.FormatarNumericoSpedFiscal(VALOR, 0, 2) +
                Formatos.Delimitador;

            return conteudo.Trim();
        }
        #endregion
    }
}
