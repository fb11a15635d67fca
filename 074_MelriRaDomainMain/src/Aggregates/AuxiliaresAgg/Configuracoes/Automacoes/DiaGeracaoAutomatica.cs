/*
 * Integer setting for the automatic generation day of the month, built with or without an initial
 * value under one fixed label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;

public class DiaGeracaoAutomatica : Inteiro
{
    public DiaGeracaoAutomatica(int valor) : base(valor, "Dia do mês para geração automática") { }
    public DiaGeracaoAutomatica() : base("Dia do mês para geração automática") { }

}
