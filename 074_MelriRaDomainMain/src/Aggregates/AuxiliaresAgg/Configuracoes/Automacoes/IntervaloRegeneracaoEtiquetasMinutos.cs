/*
 * Integer setting for the minutes between label file generations, constructed either with an
 * explicit value or with only its descriptive label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;

public class IntervaloRegeneracaoEtiquetasMinutos : Inteiro
{
    public IntervaloRegeneracaoEtiquetasMinutos(int valor) : base(valor, "Intervalo entre gerações de arquivos de etiquetas (minutos)") { }
    public IntervaloRegeneracaoEtiquetasMinutos() : base("Intervalo entre gerações de arquivos de etiquetas (minutos)") { }
}
