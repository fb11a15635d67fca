/*
 * Stores a second footer text setting via Tipos.Texto, pairing the given string with its own
 * label.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class MensagemRodapeDavOs : Tipos.Texto
    {
        public MensagemRodapeDavOs(string valor) : base(valor, "Mensagem para rodapé do impresso de DAV-OS") { }
        public MensagemRodapeDavOs() : base() { }
    }
}
