/*
 * Integer setting for the minutes between scale file generations. The parameterless form gives the
 * Inteiro base only the label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;

public class IntervaloRegeneracaoBalancaMinutos : Inteiro
{
    public IntervaloRegeneracaoBalancaMinutos(int valor) : base(valor, "Intervalo entre gerações de arquivos de balança (minutos)") { }
    public IntervaloRegeneracaoBalancaMinutos() : base("Intervalo entre gerações de arquivos de balança (minutos)") { }
}
