/*
 * Ativo-flagged record pairing a decimal Fator with an OperadorFatorConversao enum; nothing here
 * applies them.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.FatoresConversao
{
    public class FatorConversao
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public string Descricao { get; set; }
        public OperadorFatorConversao Operador { get; set; }
        public decimal Fator { get; set; }
    }
}
