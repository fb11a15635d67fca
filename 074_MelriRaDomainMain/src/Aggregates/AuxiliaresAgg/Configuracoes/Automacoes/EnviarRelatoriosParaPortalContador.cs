/*
 * Boolean flag for sending reports to the accountant portal, built either with a given value or
 * with only its fixed label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;

public class EnviarRelatoriosParaPortalContador : Boleano
{
    public EnviarRelatoriosParaPortalContador(bool valor) : base(valor, "Enviar relatórios para o portal do contador") { }

    public EnviarRelatoriosParaPortalContador() : base("Enviar relatórios para o portal do contador") { }
}
