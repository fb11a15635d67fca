/*
 * Holds one change within an iFood remapping: its kind, a description, the catalog, category,
 * product and option group it touched, and the code and status the item had before.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios {
    public class IfoodRemapeamentoAlteracao {
        public IfoodRemapeamentoAlteracao() {
        }

        public virtual TipoAlteracaoRemapeamentoIfood Tipo { get; set; }

        public virtual string Descricao { get; set; }

        public virtual string CatalogId { get; set; }

        public virtual string CategoryId { get; set; }

        public virtual string ProductId { get; set; }

        public virtual string OptionGroupId { get; set; }

        public virtual string CodigoAnterior { get; set; }

        public virtual string StatusAnterior { get; set; }
    }
}
