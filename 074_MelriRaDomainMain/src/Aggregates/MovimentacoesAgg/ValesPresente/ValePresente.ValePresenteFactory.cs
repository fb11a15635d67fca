/*
 * Gathers the values needed to build a ValePresente through chained setters, each storing one
 * argument in a private field and returning the same factory. Criar then passes every stored
 * field, together with Ativo, Versao and Id from FactoryEntityBase, to the ValePresente
 * constructor. The setters can be called in any order. A field that was never set reaches the
 * constructor with its type's default: zero for valor, null for references and strings, and the
 * default ObjectId for empresaReferencia.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ValesPresente
{
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using MongoDB.Bson;

    public class ValePresenteFactory : FactoryEntityBase<ValePresenteFactory>
    {
        private ObjectId empresaReferencia;
        private Pessoa adquirente;
        private decimal valor;
        private string nomeUsuario;
        private IPagamentoRecebimento recebimento;
        private string documento;
        private string contraValeCriado;
        private string valeOrigem;
        public virtual ValePresenteFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // The company reference arrives as text and is turned into an ObjectId by
            // HelperObjectId.TryParseReferencia at this point, not later in Criar.
            this.empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        public virtual ValePresenteFactory SetarAdiquirente(Pessoa adquirente)
        {
            this.adquirente = adquirente;
            return this;
        }

        public virtual ValePresenteFactory SetarValor(decimal valor)
        {
            this.valor = valor;
            return this;
        }

        public virtual ValePresenteFactory SetarNomeUsuario(string nomeUsuario)
        {
            this.nomeUsuario = nomeUsuario;
            return this;
        }

        public virtual ValePresenteFactory SetarRecebimento(IPagamentoRecebimento recebimento)
        {
            this.recebimento = recebimento;
            return this;
        }

        public virtual ValePresenteFactory SetarDocumento(string documento)
        {
            this.documento = documento;
            return this;
        }

        public virtual ValePresenteFactory SetarContraValeCriado(string contraValeCriado)
        {
            this.contraValeCriado = contraValeCriado;
            return this;
        }

        public virtual ValePresenteFactory SetarValeOrigem(string valeOrigem)
        {
            this.valeOrigem = valeOrigem;
            return this;
        }

        /// <summary>
        /// The fields are not cleared after building, so calling Criar again on the same factory
        /// repeats the stored values unless a setter changes them first.
        /// </summary>
        public virtual ValePresente Criar()
        {
            return new ValePresente(
                empresaReferencia,
                adquirente,
                valor,
                nomeUsuario,
                recebimento,
                documento,
                contraValeCriado,
                valeOrigem,
                Ativo,
                Versao,
                Id);
        }
    }
}
