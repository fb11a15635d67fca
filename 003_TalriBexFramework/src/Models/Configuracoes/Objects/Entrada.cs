/*
 * Holds inbound-movement settings. The three Referencia values start as ReferenciaNull
 * placeholders, and the DANFE orientation starts as normal portrait. The setters look records up
 * by key in the InformacaoPropriedade tables and wrap the found ObjectId, and sometimes its
 * description, in a new Referencia.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Configuracoes.Objects
{
    public class Entrada
    {
        public Referencia SequenciaMovimentacaoNfe { get; private set; } = new ReferenciaNull();
        public Referencia ModeloEmailPedidoCompra { get; private set; } = new ReferenciaNull();
        public Referencia SequenciaMovimentacaoPedidoCompra { get; private set; } = new ReferenciaNull();
        public TipoOrientacaoDanfe OrientacaoDanfe { get; private set; } = TipoOrientacaoDanfe.DanfeNormalRetrato;

        public void SetarSequenciaMovimentacaoNfe()
        {
            // Looks up the fixed key 2 rather than a parameter. If no numbering is found under it,
            // the method returns early and the placeholder stays.
            var numeracao = InformacaoPropriedade.Numeracoes[2].FirstOrDefault();

            if (numeracao == null) return;

            SequenciaMovimentacaoNfe = new Referencia(numeracao.ObjectId, string.Empty);
        }

        public void SetarModeloEmailPedidoCompra(int idModeloEmail)
        {
            // Id 0 means nothing was chosen and keeps the placeholder. A nonzero id with no match
            // still replaces the placeholder, because the ?. operators build a Referencia whose
            // code and description are both null.
            if (idModeloEmail == 0) return;

            // SingleOrDefault throws if more than one record sits under the same id.
            var modeloEmailDb = InformacaoPropriedade.EmailModelos[idModeloEmail].SingleOrDefault();

            ModeloEmailPedidoCompra = new Referencia(modeloEmailDb?.ObjectId, modeloEmailDb?.Descricao);
        }

        public void SetarSequenciaMovimentacaoPedidoCompra(int idSequenciaPedidoCompra)
        {
            // Same rule as the email template: 0 keeps the placeholder, and an unknown id stores a
            // Referencia with a null code.
            if (idSequenciaPedidoCompra == 0) return;

            var sequenciaPedidoCompra = InformacaoPropriedade.Numeracoes[idSequenciaPedidoCompra].SingleOrDefault();

            SequenciaMovimentacaoPedidoCompra = new Referencia(sequenciaPedidoCompra?.ObjectId, string.Empty);
        }

        public void SetarOrientacaoDanfe(string orientacaoDanfe)
        {
            OrientacaoDanfe = orientacaoDanfe.StringToEnum<TipoOrientacaoDanfe>();
        }
    }
}
