/*
 * Describes a custom field by its TipoPersonalizado, whether it prints, and separate strings for
 * search and for printing.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado
{
    public interface ICampoPersonalizado
    {
        TipoPersonalizado TipoPersonalizado { get; }
        bool ExibirImpressao { get; }
        string InformacaoPesquisa { get; }
        string ValorParaImpressao { get; }
    }
}
