/*
 * Integer setting for the day of the month on which fiscal files are generated. Both constructors
 * share one label text.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;

public class DiaGeracaoArquivosFiscais : Inteiro
{
    public DiaGeracaoArquivosFiscais(int valor) : base(valor, "Dia do mês para geração automática de arquivos fiscais") { }

    public DiaGeracaoArquivosFiscais() : base("Dia do mês para geração automática de arquivos fiscais") { }
}
