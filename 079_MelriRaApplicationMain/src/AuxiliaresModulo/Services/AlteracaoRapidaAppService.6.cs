/*
 * Sets the seller on a batch of people, as one step of the quick-change service. The new seller is
 * the person whose reference is held in the quick change's target field.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AlteracoesRapidasModulo;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class AlteracaoRapidaAppService : IAlteracaoRapidaAppService
    {
        /// <summary>
        /// The seller is looked up once and applied to every person in place; people with no
        /// Cliente part pass through unchanged. When the reference finds nobody, ObjectId.Empty is
        /// stored as the seller reference.
        /// </summary>
        private IEnumerable<Pessoa> AtualizarVendedor(AlteracaoRapida alteracaoRapida, IEnumerable<Pessoa> pessoas)
        {
            var campoAlteracaoRapidaReferencia = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia;

            var vendedor = _pessoaRepositoryRead.GetById(campoAlteracaoRapidaReferencia.Referencia);

            return pessoas.Select(pessoa =>
            {
                pessoa.Cliente?.SetarVendedorReferencia(vendedor?.Id ?? ObjectId.Empty);

                return pessoa;
            }).ToListEmptyWhenNull();
        }
    }
}
