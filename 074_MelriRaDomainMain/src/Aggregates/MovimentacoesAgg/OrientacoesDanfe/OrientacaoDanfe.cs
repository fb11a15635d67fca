/*
 * Abstract parent of the DANFE layout options; subclasses fix code and description and pick the
 * NF-e or NFC-e interface.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    public abstract class OrientacaoDanfe : CodigoDescricao
    {
        public OrientacaoDanfe(int id, string descricao) : base(id, descricao)
        { }
    }
}
