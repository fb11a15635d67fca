/*
 * Plain settable option record with Id, Valor and Unidade, used for the entries and selections of
 * the list attributes; every field starts as an empty string rather than null.
 */
namespace MelriRa.Application.Main.Dto.Shopees
{
    public class AtributoOpcaoDto
    {
        string _id = string.Empty;
        string _valor = string.Empty;
        string _unidade = string.Empty;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Valor
        {
            get { return _valor; }
            set { _valor = value; }
        }

        public string Unidade
        {
            get { return _unidade; }
            set { _unidade = value; }
        }
    }
}
