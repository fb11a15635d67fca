/*
 * Holds one restaurant customer's id, name, CPF, mobile number and price table reference and
 * description, all assigned by the constructor.
 */
using DevExpress.Mvvm;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class PessoaRestaurante : BindableBase
    {
        #region [Constructors]

        public PessoaRestaurante(string id, string nome, string cpf, string celular, string tabelaPrecoReferencia, string tabelaPrecoDescricao)
        {
            Id = id;
            Nome = nome;
            Cpf = cpf;
            Celular = celular;
            TabelaPrecoReferencia = tabelaPrecoReferencia;
            TabelaPrecoDescricao = tabelaPrecoDescricao;
        }

        #endregion [Constructors]

        #region [Propertie's]

        /// <summary>
        /// Plain auto-properties with protected setters: no change notification is raised, and only
        /// this class or subclasses can change the values after construction.
        /// </summary>
        public string Id { get; protected set; }
        public string Nome { get; protected set; }
        public string Cpf { get; protected set; }
        public string Celular { get; protected set; }
        public string TabelaPrecoReferencia { get; protected set; }
        public string TabelaPrecoDescricao { get; protected set; }

        #endregion [Propertie's]
    }
}
