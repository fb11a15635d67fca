/*
 * Fixed entry nature, code 6, whose base type is EntradaImportacao rather than a type named
 * Importacao.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// The fixed nature 6: Importação.
    /// </summary>
    public class Importacao : NaturezaOperacaoPredefinida, INaturezaOperacaoEntrada
    {
        public Importacao() : base(6, "Importação", TipoBaseNaturezaOperacao.EntradaImportacao)
        {
        }
    }
}
