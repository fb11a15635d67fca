/*
 * Declares a broad set of data-maintenance operations, mostly scoped by a company id string or by
 * a state code integer. Results come back in several shapes: many members return nothing, a few
 * report through a plain string, batch updates return lists of error objects, and longer
 * operations return Tasks to await.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Documentos.DocumentosFiscaisEletronicos.NFContribuinte.NFe;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Dto.Consultas;
using MelriRa.Infrastructure.Crosscutting.Dto.Manutencoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace Servidor.Infra.Interfaces
{
    public interface IManutencaoService
    {
        /// <summary>
        /// Takes the company id, a flag restricting the work to divergent stock, and a product
        /// reference; the outcome is reported only as a string.
        /// </summary>
        string AjustarEstoque(string idEmpresa, bool apenasEstoquesComDivergencia, string produtoServicoEmpresaReferencia);
        string DesativarProdutos(DateTime dataUltimaMovimentacao, bool somenteQuantidadeZerada);
        string ReplicarProdutos();
        void AjustarQuantidadeReservada();
        void RecriarIdentificadores();
        void RecriarInformacoesPesquisaProdutoServico();
        void RecriarInformacoesPesquisaReceita();
        void RecriarInformacoesPesquisaParcelas();
        void AdicionarValorInformacoesPesquisaMovimentoConta();
        void RecriarInformacoesPesquisaPessoa();
        void RecalcularCustoMedio(bool todosProdutos);
        /// <summary>
        /// The integer is a state code and pairs with a company id, the same pairing used by
        /// AtualizarDescricaoNcmNbs.
        /// </summary>
        IEnumerable<ProdutoTributosListaDto> ObterProdutosParaExportarArquivo(int ufCodigoIbge, string idEmpresa);
        IEnumerable<ProdutoDivergenciaEstoqueFisicoDto> ExportarArquivoDivergenciaEstoqueFisico(string idEmpresa);
        void ExcluirEstoqueFisicoDivergente(string idEmpresa);
        /// <summary>
        /// Batch members from here take a sequence of returned product records and hand back a list
        /// of error entries; the two price and stock adjustments also receive the acting user's
        /// name.
        /// </summary>
        IList<RetornoInformacaoErro> AtualizarProdutoServico(IEnumerable<RegistroRetornoProdutoServico> registrosRetornoProdutoServicos, UFDto uf);
        IList<RetornoInformacaoErro> AjustarEstoques(IEnumerable<RegistroRetornoProdutoServico> registrosRetornoProdutoServicos, string nomeUsuario);
        /// <summary>
        /// Same shape as AtualizarProdutoServico but uses its own record and error DTO types, so
        /// the two cannot be passed to each other.
        /// </summary>
        IList<RetornoInformacaoErroAdvIntegra> AtualizarProdutoServicoAdvIntegra(IEnumerable<RegistroRetornoProdutoServicoAdvIntegra> registrosRetornoProdutoServicosAdvIntegra, UFDto uf);
        void AtualizarDescricaoNcmNbs(int ufCodigoIbge, string idEmpresa);
        /// <summary>
        /// Asynchronous; the only input is a reference date, so callers must await before relying
        /// on its output.
        /// </summary>
        Task GerarCargaMovimentacoesDashboardAsync(DateTime dataReferencia);
        IList<RetornoInformacaoErro> AjustarPrecos(IEnumerable<RegistroRetornoProdutoServico> registrosRetornoProdutoServicos, string nomeUsuario);
        void ReplicarTributacaoNaoContribuinteParaOutrosTiposDePessoa();
        void AdicionarInformacoesPesquisaManifestacaoDestinatario();
        IList<ProdutoCorrelacaoNcmDto> CorrelacionarNcms(string procedimentoAAdotarEmCasoDeVariosResultados);
        /// <summary>
        /// NSU and last-query-time resets come in pairs, one for NFe and one for CTe, each scoped
        /// to a single company id.
        /// </summary>
        void ZerarNsuNfe(string idEmpresa);
        void LimparHoraUltimaConsultaNfe(string idEmpresa);
        void ZerarNsuCte(string idEmpresa);
        void LimparHoraUltimaConsultaCte(string idEmpresa);
        void CriarAlteracoesPreco();
        void RedimensionarImagensProdutoServico();
        void RedimensionarImagensMenuRapido();
        void RedimensionarImagensGrupoMenu();
        /// <summary>
        /// Both Excluir members return a Task of string, taking a company id and a cutoff date.
        /// </summary>
        Task<string> ExcluirTurnosAsync(string idEmpresa, DateTime dataTurno);
        void RecriarInformacoesPesquisaNotaFiscalServico();
        void RecriarInformacoesPesquisaAnuncioMercadoLivre();
        void RecalcularSaldoContas(string idEmpresa);
        Task<string> ExcluirMesasContasClienteAsync(string idEmpresa, DateTime dataMesasContasCliente);
        /// <summary>
        /// The only member that returns an integer, handing a numeric result back to the caller.
        /// </summary>
        int RecalcularDatasUltimaMovimentacao();
    }
}
