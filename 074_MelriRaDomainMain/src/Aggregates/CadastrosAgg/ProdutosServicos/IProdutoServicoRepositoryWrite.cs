/*
 * Write repository for product and service records, built on the generic paf write base. Most
 * members apply one value or reference to every ObjectId in a given set. Codes and descriptions
 * pass as strings and types as int codes. The members that add properties return Task and must be
 * awaited.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public interface IProdutoServicoRepositoryWrite : IRepositoryPafWrite<ProdutoServico>
    {
        /// <summary>
        /// Returns a long and takes the entity, so the caller gets the generated code back as a
        /// value.
        /// </summary>
        long CriarCodigoInterno(ProdutoServico entity);
        void AtualizarMarca(IEnumerable<ObjectId> produtosServicosReferencia, ObjectId marcaReferencia);
        void AtualizarSubgrupo(IEnumerable<ObjectId> produtosServicosReferencia, ObjectId subGrupoReferencia);
        void AtualizarUnidadeMedida(IEnumerable<ObjectId> produtosServicosReferencia, ObjectId unidadeMedidaReferencia);
        void AtualizarCodigoContabilEntrada(IEnumerable<ObjectId> produtosServicosReferencia, string codigoContabil);
        void AtualizarCodigoContabilSaida(IEnumerable<ObjectId> produtosServicosReferencia, string codigoContabil);
        void AtualizarTipoItem(IEnumerable<ObjectId> produtosServicosReferencia, int codigoTipoItem);
        void AtualizarIndicadorOperacaoIbsCbs(IEnumerable<ObjectId> produtosServicosReferencia, int codigoIndicadorOperacaoIbsCbs);
        void AtualizarIat(IEnumerable<ObjectId> produtosServicosReferencia, string descricaoIat);
        void AtualizarGeneroItem(IEnumerable<ObjectId> produtosServicosReferencia, int codigoGeneroItem);
        void AtualizarPercentualCashback(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, decimal percentualCashback);
        void AtualizarDiasContatoPosVenda(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, int diasContatoPosVenda);
        /// <summary>
        /// Takes no arguments and returns void, so it rebuilds search data over whatever scope the
        /// implementation sets.
        /// </summary>
        void RecriarInformacoesPesquisaProdutoServico();
        void Desativar(IEnumerable<ObjectId> produtosServicosEmpresaReferencia);
        /// <summary>
        /// Both property-adding members return Task and take no arguments, so they run as
        /// asynchronous passes without a caller-chosen scope.
        /// </summary>
        Task AdicionarPropriedadeDiasPrimeiroContatoPosVenda();
        Task AdicionarPropriedadePercentualCashback();
        void AtualizarCodigoIMendes(IEnumerable<ObjectId> produtosServicosReferencia, string codigoIMendes);
        void AtualizarDescricaoIMendes(IEnumerable<ObjectId> produtosServicosReferencia, string descricaoIMendes);
        void AtualizarCaracteristica(IEnumerable<ObjectId> produtosServicosReferencia, string caracteristica);
        void RedimensionarImagensProdutoServico();
    }
}
