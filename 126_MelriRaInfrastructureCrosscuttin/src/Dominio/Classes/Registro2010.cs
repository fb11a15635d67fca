/*
 * Turns a record of type "2010" into one delimited text line. Criar starts an empty record, and
 * the Com methods set a flag and a description. ObterLinha joins the type, a code taken from the
 * flag and the description through Formatos, then appends Formatos.Delimitador.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro2010 : Interfaces.IRegistro
    {
        private bool _interesseFisco;

        private Registro2010()
        {

        }

        private Registro2010(bool interesseFisco, string descricao)
        {
            _interesseFisco = interesseFisco;
            Descricao = descricao;
        }

        public string Tipo
        {
            get
            {
                return "2010";
            }
        }

        public int CodigoInformacaoComplementar
        {
            get
            {
                // A true flag gives 1 and false gives 2, so a record from Criar with no
                // ComInteresseFisco call yields 2.
                if (_interesseFisco)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
        }

        public string Descricao { get; protected set; }

        public static Registro2010 Criar()
        {
            return new Registro2010();
        }

        /// <summary>
        /// Copies the flag and description into a new instance; each Com method first sets its
        /// value on the instance it is called on, so that instance keeps the change too.
        /// </summary>
        protected Registro2010 Build()
        {
            return new Registro2010(_interesseFisco, Descricao);
        }

        public Registro2010 ComInteresseFisco(bool interesseFisco)
        {
            _interesseFisco = interesseFisco;
            return Build();
        }

        public Registro2010 ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public string ObterLinha()
        {
            var linha = "";
            linha += Formatos.FormatarAlfanumerico(Tipo, 0);
            linha += Formatos.FormatarNumerico(CodigoInformacaoComplementar, 0);
            linha += Formatos.FormatarAlfanumerico(Descricao, 300);
            linha += Formatos.Delimitador;
            return linha;
        }
    }
}
