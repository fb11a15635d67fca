/*
 * Pairs a vehicle with its owner as the shared base of the objects VeiculoFactory returns; the
 * parameterless constructor leaves both null.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal 
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;

    public class VeiculoBase
    {
        public virtual Veiculo Veiculo { get; protected set; }
        public virtual Proprietario Proprietario { get; protected set; }

        public VeiculoBase(Veiculo veiculo, Proprietario proprietario)
        {
            Veiculo = veiculo;
            Proprietario = proprietario;
        }

        public VeiculoBase()
        {
        }
    }
}
