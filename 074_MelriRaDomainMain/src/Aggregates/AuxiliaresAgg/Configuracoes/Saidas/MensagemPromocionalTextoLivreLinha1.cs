/*
 * Holds the first line of a promotional text setting through Tipos.Texto, handing the string and
 * its label to the base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class MensagemPromocionalTextoLivreLinha1 : Tipos.Texto
    {
        public MensagemPromocionalTextoLivreLinha1(string valor) : base(valor, "Mensagem promocional Linha 1") { }
        public MensagemPromocionalTextoLivreLinha1() : base() { }
    }
}
