/*
 * Integer setting for the minutes between query terminal file generations. Both constructors give
 * the Inteiro base the same label text, and only one also passes a value.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;

public class IntervaloRegeneracaoTerminalConsultaMinutos : Inteiro
{
    public IntervaloRegeneracaoTerminalConsultaMinutos(int valor) : base(valor, "Intervalo entre gerações de arquivos de terminal de consulta (minutos)") { }
    public IntervaloRegeneracaoTerminalConsultaMinutos() : base("Intervalo entre gerações de arquivos de terminal de consulta (minutos)") { }
}
