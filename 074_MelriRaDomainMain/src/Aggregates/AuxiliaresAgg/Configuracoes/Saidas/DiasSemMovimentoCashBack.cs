/*
 * Integer setting for how many days a customer's cashback balance may sit idle before a reminder.
 * Both constructors use the same label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
public class DiasSemMovimentoCashback : Inteiro
{
    public DiasSemMovimentoCashback(int valor) : base(valor, "Lembrar cliente com saldo parado há") { }

    public DiasSemMovimentoCashback() : base("Lembrar cliente com saldo parado há") { }
}
