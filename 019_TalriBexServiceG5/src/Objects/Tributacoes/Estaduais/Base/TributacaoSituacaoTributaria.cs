/*
 * Base taxation rule that links an Observacao, a Cfop and an OrigemMercadoria, each as an object
 * and an id. TributacaoCst and TributacaoCsosn extend it with their own situation codes.
 */
using TalriBex.ServiceG5.Objects.Cfops;

namespace TalriBex.ServiceG5.Objects.Tributacoes.Estaduais.Base
{
    public class TributacaoSituacaoTributaria
    {
        public int Id { get; set; }

        public Observacao Observacao { get; set; }

        public int ObservacaoId { get; set; }

        public Cfop Cfop { get; set; }

        public int CfopId { get; set; }

        public OrigemMercadoria OrigemMercadoria { get; set; }

        public int OrigemMercadoriaId { get; set; }
    }
}
