/*
 * Projects a framework supplier model to a domain Fornecedor. An object is returned only when the
 * Is<FornecedorNull>() check fails and tipoFornecedor is true; otherwise the result is null.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class FornecedorProjection
    {
        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fornecedor Morfar(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Fornecedor fornecedor, bool tipoFornecedor)
        {
            if (!fornecedor.Is<FornecedorNull>())
            {
                if (tipoFornecedor)
                {
                    // Nothing from fornecedor is copied; the input only decides whether the
                    // factory is called.
                    return FluentFactory<FornecedorFactory>.Init()
                        .Criar();
                }
            }

            return null;
        }
    }
}
