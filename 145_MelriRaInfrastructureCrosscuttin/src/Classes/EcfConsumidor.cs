/*
 * Holds consumer details for a receipt. Name and address are stored exactly as set and passed
 * through the accent-removal helper on each read.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfConsumidor : Interfaces.IEcfConsumidor
    {
        private string _nome;
        private string _end;

        
        public string Documento { get; set; }

       
        /// <summary>
        /// The raw value stays in _nome. The conversion is repeated on every get and is never
        /// cached.
        /// </summary>
        public string Nome { get { return HelperString.RemoverAcentos(_nome, false); } set { _nome = value; } }

        
        public string Endereco { get { return HelperString.RemoverAcentos(_end, false); } set { _end = value; } }

        
        public int IdCliente { get; set; }

        /// <summary>
        /// Setting Nome and Endereco to empty means the helper is never first called with an unset
        /// field.
        /// </summary>
        public EcfConsumidor()
        {
            Documento = string.Empty;
            Nome = string.Empty;
            Endereco = string.Empty;
            IdCliente = 0;
        }
    }
}
