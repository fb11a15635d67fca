/*
 * Holds the second line of a promotional text setting through Tipos.Texto, handing the string and
 * its label to the base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class MensagemPromocionalTextoLivreLinha2 : Tipos.Texto
    {
        public MensagemPromocionalTextoLivreLinha2(string valor) : base(valor, "Mensagem promocional Linha 2") { }
        public MensagemPromocionalTextoLivreLinha2() : base() { }
    }
}
