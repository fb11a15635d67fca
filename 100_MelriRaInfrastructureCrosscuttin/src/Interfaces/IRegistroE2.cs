/*
 * Per-product stock contract extending IRegistroPafEcf. It holds the owner CNPJ, product codes,
 * NCM/NBS, description, unit, how stock is measured and the quantity held.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroE2 : IRegistroPafEcf
    {
        string CNPJ { get; set; }
        string CodigoDaMercadoriaOuProduto { get; set; }
        string CodigoEspecificadorSubstituicaoTributaria { get; set; }
        string NcmNbs { get; set; }
        string DescricaoDaMercadoriaOuProduto { get; set; }
        string Unidade { get; set; }
        MensuracaoDoEstoque MensuracaoDoEstoque { get; set; }
        decimal QuantidadeEmEstoque { get; set; }
    }
}
