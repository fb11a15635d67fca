/*
 * Builds one line of record type 1010. Criar starts an empty instance, the Com methods set values,
 * and ObterLinha joins the type, a numeric code and the description through Formatos, ending with
 * Formatos.Delimitador.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro1010 : IRegistro
    {
        public string Tipo { get { return "1010"; } }

        /// <summary>
        /// Derived from the flag: true gives 1 and false gives 2, so a fresh instance from Criar,
        /// whose flag defaults to false, reports 2.
        /// </summary>
        public int CodigoInformacaoComplementar { get { return _interesseFisco ? 1 : 2; } }
        public string Descricao { get; protected set; }

        private bool _interesseFisco;

        private Registro1010() { }
        private Registro1010(bool interesseFisco, string descricao)
        {
            _interesseFisco = interesseFisco;
            Descricao = descricao;
        }

        public static Registro1010 Criar() => new Registro1010();

        protected Registro1010 Build() => new Registro1010(_interesseFisco, Descricao);
        /// <summary>
        /// Sets the value on this instance before Build copies it, so the caller's object and the
        /// returned one both hold it.
        /// </summary>
        public Registro1010 ComInteresseFisco(bool interesseFisco)
        {
            _interesseFisco = interesseFisco;
            return Build();
        }
        public Registro1010 ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }
        public string ObterLinha()
        {
            return Formatos.FormatarAlfanumerico(Tipo, 0) + 
                   Formatos.FormatarNumerico(CodigoInformacaoComplementar, 0) + 
                   Formatos.FormatarAlfanumerico(Descricao, 300) + 
                   Formatos.Delimitador;
        }
    }
}
