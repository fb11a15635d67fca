/*
 * Models a C110 complementary-information record. COD_INF is checked on read, and TXT_COMPL is
 * stored and returned as set. Layout writes REG, COD_INF and TXT_COMPL in that order, adds the
 * delimiter and trims the line. Its members are virtual, so a subclass can change the check or the
 * fields.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC110Default : Registro, IRegistroC110
    {
        #region Propriedades Complementares

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        #endregion

        #region Implementação de IRegistroC110

        private string _codInf;

        public override string REG
        {
            get { return "C110"; }
        }

        /// <summary>
        /// A blank or whitespace code adds a message to Erros on every read and is still returned,
        /// so each Layout call records it once.
        /// </summary>
        public virtual string COD_INF
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_codInf))
                {
                    base.Erros.Add("Campo Código da informação complementar não foi informado.");
                }
                return _codInf;
            }
            set { _codInf = value; }
        }

        public virtual string TXT_COMPL { get; set; }

        #endregion

        #region Overrides

        public override string Layout()
        {
            return (string.Empty +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(COD_INF, 6) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(TXT_COMPL, 255) +
                    Formatos.Delimitador).Trim();
        }

        #endregion
    }
}
