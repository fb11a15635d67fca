/*
 * Models one 1360 record, holding a seal number and the date it was applied, with no children.
 * Both getters report a missing value to Erros when read, and Layout reads them in order to
 * produce one delimited line.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1360Default : Registro, IRegistro1360
    {
        #region Atributos
        private string _numLacre;
        private System.DateTime _dtAplicacao;
        #endregion

        #region Propriedades

        #region REG
        public override Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia => Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;
        public override string REG => RegistrosSped.Registro1360;

        #endregion

        #region NUM_LACRE
        public virtual string NUM_LACRE
        {
            set { _numLacre = value; }
            get
            {
                // Null, empty and whitespace-only seal numbers all count as not informed.
                if (string.IsNullOrWhiteSpace(_numLacre))
                {
                    this.Erros.Add("Campo Número do lacre não foi informado.");
                }
                return _numLacre;
            }
        }
        #endregion

        #region DT_APLICACAO
        public virtual DateTime DT_APLICACAO
        {
            set { _dtAplicacao = value; }
            get
            {
                // An unassigned DateTime field holds default(DateTime), which equals
                // DateTime.MinValue, so a date that was never set is reported as missing. Only the
                // date part is compared, so any time on that first day also fails.
                if (_dtAplicacao.Date==DateTime.MinValue.Date)
                {
                    this.Erros.Add("Campo Data de aplicação do lacre não foi informado.");
                }

                return _dtAplicacao;
            }
        }
        #endregion

        #endregion
        #region Metodos
        public override string Layout()
        {
            // The date goes through the dedicated date formatter rather than the alphanumeric one
            // used for the other fields.
            string conteudo = string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(NUM_LACRE, 20, true) +
                Formatos.FormatarDataSpedFiscal(DT_APLICACAO) +
                Formatos.Delimitador;

            return conteudo.Trim();
        }
        #endregion
    }
}
