/*
 * Contract for any object that exposes a read-write substitution specifier code as text.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public interface ICodigoEspecificadorSubstituicaoTributaria
    {
        string CodigoEspecificadorSubstituicaoTributaria { get; set; }
    }
}
