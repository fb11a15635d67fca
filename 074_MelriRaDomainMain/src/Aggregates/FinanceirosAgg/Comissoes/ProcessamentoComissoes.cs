/*
 * Holds the result of a commission-processing step: a sequence of commissions to persist and the
 * id of one commission to remove. The parameterless constructor leaves the sequence null and the
 * id at its default value, so callers fill both through the settable properties.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes
{
    using System.Collections.Generic;
    using MongoDB.Bson;

    public class ProcessamentoComissoes
    {
        private IEnumerable<Comissao> comissoesPersistir;
        private ObjectId idComissaoRemover;

        public ProcessamentoComissoes(IEnumerable<Comissao> comissoesPersistir, ObjectId idComissaoRemover)
        {
            this.ComissoesPersistir = comissoesPersistir;
            this.IdComissaoRemover = idComissaoRemover;
        }

        public ProcessamentoComissoes()
        {
        }

        public virtual IEnumerable<Comissao> ComissoesPersistir
        {
            get => this.comissoesPersistir;
            set => this.comissoesPersistir = value;
        }

        public virtual ObjectId IdComissaoRemover
        {
            get => this.idComissaoRemover;
            set => this.idComissaoRemover = value;
        }
    }
}
