/*
 * Holds a service's sector and activity code. The sector starts as SetorNull, and the activity
 * code falls back to InformacaoPadrao.CodigoAtividadePadrao when zero or negative.
 */
using System.Linq;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa
{
    public class ServicoConversao
    {
        public Setor Setor { get; private set; } = new SetorNull();
        public int CodigoAtividade { get; private set; }

        public void SetarSetor(int idSetor)
        {
            // A positive id with no cached entry passes null to the Setor constructor instead of
            // keeping SetorNull.
            if (idSetor > 0)
                Setor = new Setor(InformacaoPropriedade.Setores[idSetor].SingleOrDefault());
        }

        public void SetarCodigoAtividade(int codigoAtividade)
        {
            CodigoAtividade = codigoAtividade > 0 ? codigoAtividade : InformacaoPadrao.CodigoAtividadePadrao;
        }
    }
}
