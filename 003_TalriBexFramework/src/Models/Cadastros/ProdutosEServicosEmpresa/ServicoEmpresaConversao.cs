/*
 * Turns a municipal taxation id into its ObjectId reference. Ids of zero or less get
 * InformacaoPadrao.TributacaoMunicipalPadrao, and a positive id without a cached entry gives null.
 */
using System.Linq;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa
{
    public class ServicoEmpresaConversao
    {
        public string TributacaoMunicipalReferencia { get; private set; }

        public void SetarTributacaoMunicipal(int idTributacaoMunicipal)
        {
            TributacaoMunicipalReferencia = idTributacaoMunicipal > 0
                ? InformacaoPropriedade.TributacoesMunicipais[idTributacaoMunicipal].SingleOrDefault()?.ObjectId
                : InformacaoPadrao.TributacaoMunicipalPadrao;
        }
    }
}
