/*
 * Stores a field name trimmed of surrounding whitespace on every assignment; assigning null
 * throws, since Trim is called on it.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.CamposPersonalizados
{
    public class NomePersonalizado
    {
        private string _nomeCampo;
        public string NomeCampo
        {
            get => _nomeCampo;
            set => _nomeCampo = value.Trim();
        }
    }
}
