/*
 * Write repository for company-level product and service records, built on the generic paf write
 * base. Many Atualizar members take a set of ProdutoServicoEmpresa ObjectIds plus one value or
 * reference and apply it to each record. Members that import returned records give back lists of
 * error entries instead of throwing for each record. UpdateMany and RemoverTributacoesEmbutidas
 * use MongoDB driver types or counts, which ties callers to that driver.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Unidades;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Filters;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public interface IProdutoServicoEmpresaRepositoryWrite : IRepositoryPafBaseWrite<ProdutoServicoEmpresa>
    {
        /// <summary>
        /// Takes a Filial entity, which is the only input used to replicate company products to a
        /// branch.
        /// </summary>
        void ReplicarProdutoServicoEmpresaFilial(Filial domainEventEntity);
        /// <summary>
        /// The IUsuarioIdentity argument passes the acting user to the update.
        /// </summary>
        void Update(ProdutoServicoEmpresa produtoServicoEmpresa, IUsuarioIdentity usuarioIdentity);
        void UpdateProdutoEmpresaGrade(ProdutoEmpresa produtoEmpresa);
        /// <summary>
        /// Takes both the company product and an EstoqueBase, so the grid update and the stock
        /// adjustment go into one call.
        /// </summary>
        void UpdateProdutoEmpresaGradeAjusteEstoque(ProdutoEmpresa produtoEmpresa, EstoqueBase estoqueBase);
        /// <summary>
        /// Returns a sequence of strings from the replication, with no arguments to narrow its
        /// scope.
        /// </summary>
        IEnumerable<string> ReplicarProdutos();
        void AtualizarTributacaoEstadual(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId tributacaoEstadualReferencia);
        void AtualizarTributacaoIbsCbs(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId tributacaoIbsCbsReferencia);
        void AtualizarTributacaoIs(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId tributacaoIsReferencia);
        void AtualizarAjusteEInformacaoValorProvenienteDocumentoFiscal(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia);
        /// <summary>
        /// Takes only the references, with no date parameter, so the implementation chooses the
        /// date it writes.
        /// </summary>
        void AtualizarDataUltimaAlteracaoTributacaoEstadual(IEnumerable<ObjectId> produtosServicosEmpresaReferencia);
        void AtualizarDataUltimaAlteracaoTributacaoIbsCbs(IEnumerable<ObjectId> produtosServicosEmpresaReferencia);
        void AtualizarDataUltimaAlteracaoTributacaoIs(IEnumerable<ObjectId> produtosServicosEmpresaReferencia);
        void AtualizarTributacaoMunicipal(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId tributacaoMunicipalReferencia);
        void AtualizarTributacaoFederal(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId tributacaoFederalReferencia);
        /// <summary>
        /// Takes a user name string, unlike most Atualizar members, so the change can be tied to a
        /// user; the cost index update at 236 does the same.
        /// </summary>
        void AtualizarIndiceCalculoPrecoVenda(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId indiceCalculoPrecoVenda, string nomeUsuario);
        void AtualizarPercentualComissao(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, decimal percentualComissao);
        void AtualizarIndiceCalculoPrecoCusto(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId indiceCalculoPrecoCusto, string nomeUsuario);
        /// <summary>
        /// Returns an IList of RetornoInformacaoErro, so a caller should read that list instead of
        /// assuming every record succeeded. The UFDto is passed in for the whole batch.
        /// </summary>
        IList<RetornoInformacaoErro> AtualizarProdutoServico(IEnumerable<RegistroRetornoProdutoServico> registrosRetornoProdutoServicos, UFDto uf);
        /// <summary>
        /// Same pattern as the member above, but with AdvIntegra record and error types.
        /// </summary>
        IList<RetornoInformacaoErroAdvIntegra> AtualizarProdutoServicoAdvIntegra(IEnumerable<RegistroRetornoProdutoServicoAdvIntegra> registrosRetornoProdutoServicosAdvIntegra, UFDto uf);
        /// <summary>
        /// Identifies the state by an int IBGE code and the company by a string id, not by ObjectId
        /// or UFDto.
        /// </summary>
        void AtualizarDescricaoNcmNbs(int ufCodigoIbge, string idEmpresa);
        /// <summary>
        /// Both this member and AtualizarPrecos reuse the RegistroRetornoProdutoServico input and
        /// the same error list type, adding a user name.
        /// </summary>
        IList<RetornoInformacaoErro> AjustarEstoques(IEnumerable<RegistroRetornoProdutoServico> registrosRetornoProdutoServicos, string nomeUsuario);
        IList<RetornoInformacaoErro> AtualizarPrecos(IEnumerable<RegistroRetornoProdutoServico> registrosRetornoProdutoServicos, string nomeUsuario);
        /// <summary>
        /// The string argument sets the procedure to follow when several results match, and one
        /// correlation DTO comes back for each result.
        /// </summary>
        IList<ProdutoCorrelacaoNcmDto> CorrelacionarNcms(string procedimentoAAdotarEmCasoDeVariosResultados);
        void AtualizarLocalizacao(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId localizacaoReferencia);
        void CriarAlteracoesPreco();
        /// <summary>
        /// Passes MongoDB driver FilterDefinition and UpdateDefinition objects straight through, so
        /// callers build the query and the update themselves.
        /// </summary>
        void UpdateMany(FilterDefinition<ProdutoServicoEmpresa> filter, UpdateDefinition<ProdutoServicoEmpresa> update);
        /// <summary>
        /// Takes field names as params, so it can be called with any number of strings or none, and
        /// returns a long count.
        /// </summary>
        long RemoverTributacoesEmbutidas(params string[] campos);
    }
}
