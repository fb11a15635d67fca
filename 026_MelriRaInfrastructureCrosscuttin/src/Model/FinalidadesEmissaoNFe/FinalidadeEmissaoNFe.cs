using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe
{
    /// <summary>
    /// The purpose of issue of an NF-e (finNFe).
    /// </summary>
    public abstract class FinalidadeEmissaoNFe : CodigoDescricao
    {
        protected FinalidadeEmissaoNFe()
        {
        }

        protected FinalidadeEmissaoNFe(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
