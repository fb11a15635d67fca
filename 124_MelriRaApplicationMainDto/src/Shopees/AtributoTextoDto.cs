/*
 * Free-text attribute: the typed Valor is what ValueName reports, and both Valor and Unidade are
 * settable and start empty.
 */
namespace MelriRa.Application.Main.Dto.Shopees
{
    public class AtributoTextoDto : AtributoDto
    {
        string _valor = string.Empty;
        string _unidade = string.Empty;

        public string Valor
        {
            get { return _valor; }
            set { _valor = value; }
        }

        public override string ValueName
        {
            get { return Valor; }
        }

        public string Unidade
        {
            get { return _unidade; }
            set { _unidade = value;}
        }
    }
}
