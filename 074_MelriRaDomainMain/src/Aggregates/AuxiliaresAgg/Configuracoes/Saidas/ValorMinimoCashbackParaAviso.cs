/*
 * Decimal setting for the minimum cashback balance needed before a notice is sent, built either
 * with a value or with only its label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
public class ValorMinimoCashbackParaAviso : Decimal
{
    public ValorMinimoCashbackParaAviso(decimal valor) : base(valor, "Valor mínimo de saldo para enviar aviso") { }

    public ValorMinimoCashbackParaAviso() : base("Valor mínimo de saldo para enviar aviso") { }
}
