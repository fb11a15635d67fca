/*
 * Stores a third footer text setting via Tipos.Texto, pairing the given string with a fixed label.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class MensagemRodapeOrcamento : Tipos.Texto
    {
        public MensagemRodapeOrcamento(string valor) : base(valor, "Mensagem para rodapé do impresso de Orçamento") { }
        public MensagemRodapeOrcamento() : base() { }
    }
}
