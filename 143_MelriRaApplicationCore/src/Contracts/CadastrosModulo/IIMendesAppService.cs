/*
 * Declares the IMendes product service: product lookup by barcode or IMendes code, bulk update of
 * consulted products, the query log, and service subscription. It also covers fetching,
 * consolidating and cleaning up saneamento-grade tax records. Lookups take an IUsuarioIdentity,
 * while the bulk update takes plain idEmpresa and nomeUsuario strings.
 */
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.CadastroClientes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.StatusCliente;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IIMendesAppService
    {
        /// <summary>
        /// Marked Obsolete, so callers get a compiler warning that points to the SaneamentoGrades
        /// variant. Here codigoIMendes is an int defaulting to 0, whereas the replacement takes a
        /// string defaulting to null.
        /// </summary>
        [Obsolete("Use ObterProdutoPorCodigoBarrasOuCodigoIMendesSaneamentoGrades. Regras fiscais IMendes sem uso no sistema.")]
        Task<ProdutoServicoEmpresaDto> ObterProdutoPorCodigoBarrasOuCodigoIMendesRegrasFiscais(IUsuarioIdentity usuarioIdentity, string codigoBarras = null, int codigoIMendes = 0, ProdutoServicoEmpresaDto produtoServicoEmpresaDto = null);
        /// <summary>
        /// Has two independent bool flags, one for federal and state taxation and one for reform
        /// taxation. The company and user arrive as strings rather than as an IUsuarioIdentity.
        /// </summary>
        Task<IEnumerable<string>> AtualizarProdutosConsultados(IEnumerable<ConsultaProdutoIMendesDto> listaProdutosParaAtualizar, bool atualizarTributacaoFederalEEstadual, bool atualizarTributacaoReformaTributaria, string idEmpresa, string nomeUsuario);
        Task<IEnumerable<ConsultaProdutoIMendesLogDto>> ObterConsultaProdutoLog(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia, string uf);
        Task<StatusCliente> AssinarServico(CadastroCliente cadastroCliente, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Synchronous and parameterless, returning an int.
        /// </summary>
        int SelecionarCodigoBarrasArtificialAutomaticamente();
        /// <summary>
        /// The four tax getters split by return type: state and federal return
        /// SaneamentoGradeGrupoDto, while IBS/CBS and IS return SaneamentoGradePeriodoDto.
        /// </summary>
        Task<SaneamentoGradeGrupoDto> ObterTributacaoEstadualIMendes(string tributacaoEstadualReferencia);
        Task<SaneamentoGradePeriodoDto> ObterTributacaoIbsCbsIMendes(string tributacaoIbsCbsReferencia);
        Task<SaneamentoGradePeriodoDto> ObterTributacaoIsIMendes(string tributacaoIsReferencia);
        Task<SaneamentoGradeGrupoDto> ObterTributacaoFederalIMendes(string tributacaoFederalReferencia);
        Task<ProdutoServicoEmpresaDto> ObterProdutoPorCodigoBarrasOuCodigoIMendesSaneamentoGrades(IUsuarioIdentity usuarioIdentity, string codigoBarras = null, string codigoIMendes = null, ProdutoServicoEmpresaDto produtoServicoEmpresaDto = null);
        /// <summary>
        /// This method and LimparTributacoesOrfasSaneamentoGradeIMendes both take no arguments and
        /// return a string synchronously.
        /// </summary>
        string ConsolidarTributacoesDuplicadasSaneamentoGradeIMendes();
        string LimparTributacoesOrfasSaneamentoGradeIMendes();
    }
}
