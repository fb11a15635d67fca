/*
 * Boolean flag for sending fiscal files to the accountant portal. The label string appears in both
 * constructors and must stay identical.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;

public class EnviarArquivosFiscaisParaPortalContador : Boleano
{
    public EnviarArquivosFiscaisParaPortalContador(bool valor) : base(valor, "Enviar arquivos fiscais para o portal do contador") { }

    public EnviarArquivosFiscaisParaPortalContador() : base("Enviar arquivos fiscais para o portal do contador") { }
}
