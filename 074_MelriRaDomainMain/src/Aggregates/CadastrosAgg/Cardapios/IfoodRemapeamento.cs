/*
 * Records one remapping of an iFood merchant's catalog for a company, mapped to the
 * IfoodMapeamentos collection and indexed by company. The public constructor stamps the user and
 * the current time and starts an empty change list. Registrar then appends one entry per altered
 * catalog item, keeping its previous code and status, and MarcarDesfeito flags the whole remapping
 * as undone with its own timestamp. IfoodRemapeamentoSpecifications filters out undone records by
 * that flag.
 */
using MongoDB.Bson;

using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios {
    [CollectionName("IfoodMapeamentos")]
    public class IfoodRemapeamento : EntityBase {
        #region Construtores

        /// <summary>
        /// Only EmpresaReferencia is set here, so Alteracoes stays null, and only the public
        /// constructor creates the list that Registrar adds to.
        /// </summary>
        protected IfoodRemapeamento() {
            this.EmpresaReferencia = ObjectId.Empty;
        }

        public IfoodRemapeamento(
            ObjectId empresaReferencia,
            string merchantId,
            string usuario
        ) {
            this.MerchantId = merchantId;
            this.Usuario = usuario;
            // DateTime.Now gives the machine's local time, not UTC, and the same holds for
            // DataHoraDesfeito.
            this.DataHora = System.DateTime.Now;
            this.Alteracoes = new System.Collections.Generic.List<IfoodRemapeamentoAlteracao>();
            this.EmpresaReferencia = empresaReferencia;
        }

        #endregion

        #region Propriedades

        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual string MerchantId { get; protected set; }

        public virtual string Usuario { get; protected set; }

        public virtual System.DateTime DataHora { get; protected set; }

        public virtual bool Desfeito { get; protected set; }

        public virtual System.DateTime? DataHoraDesfeito { get; protected set; }

        public virtual System.Collections.Generic.List<IfoodRemapeamentoAlteracao> Alteracoes { get; protected set; }

        #endregion

        #region Metodos

        /// <summary>
        /// Callers pass only the item ids that apply to the change, and the others default to null.
        /// </summary>
        public virtual void Registrar(
            TipoAlteracaoRemapeamentoIfood tipo,
            string descricao,
            string codigoAnterior,
            string catalogId = null,
            string categoryId = null,
            string productId = null,
            string optionGroupId = null,
            string statusAnterior = null
        ) {
            Alteracoes.Add(new IfoodRemapeamentoAlteracao {
                Tipo = tipo,
                Descricao = descricao,
                CodigoAnterior = codigoAnterior,
                CatalogId = catalogId,
                CategoryId = categoryId,
                ProductId = productId,
                OptionGroupId = optionGroupId,
                StatusAnterior = statusAnterior
            });
        }

        /// <summary>
        /// There is no check for an earlier undo, so a second call overwrites DataHoraDesfeito, and
        /// Alteracoes is left unchanged.
        /// </summary>
        public virtual void MarcarDesfeito() {
            this.Desfeito = true;
            this.DataHoraDesfeito = System.DateTime.Now;
        }

        #endregion
    }
}
