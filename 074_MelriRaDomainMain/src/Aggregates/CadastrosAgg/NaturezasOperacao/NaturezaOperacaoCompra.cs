/*
 * Concrete purchase operation nature that adds nothing to the base. The full constructor forwards
 * every argument, so the description length check and the defaults (active, default ObjectId) come
 * from the base.
 */
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao
{
    public class NaturezaOperacaoCompra : NaturezaOperacaoBase, INaturezaOperacaoCompra
    {
        public NaturezaOperacaoCompra(long codigo, string descricao, TipoBaseNaturezaOperacao tipoBaseNaturezaOperacao,  ObjectId id = default(ObjectId), bool ativo = true) : 
            base(codigo, descricao, tipoBaseNaturezaOperacao, id, ativo)
        {
            // nada implementado
        }

        public NaturezaOperacaoCompra()
        {
        }
    }
}
