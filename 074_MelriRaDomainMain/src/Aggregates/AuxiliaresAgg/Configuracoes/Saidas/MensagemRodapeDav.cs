/*
 * Stores a footer text setting via Tipos.Texto, pairing the given string with a fixed label.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class MensagemRodapeDav : Tipos.Texto
    {
        public MensagemRodapeDav(string valor) : base(valor, "Mensagem para rodapé do impresso de DAV") { }
        public MensagemRodapeDav() : base() { }
    }
}
