/*
 * Answers read-only queries about one person over WCF, each keyed by the person reference string
 * and most bounded by an initial and a final date. Every operation passes its arguments unchanged
 * to IPessoaAppService and returns the DTOs it produces, with no mapping, filtering or checks.
 * Each operation declares a Demand for read right on the CadastrosCentralPessoas module. All
 * operations but ObterContratosPorPessoa await an asynchronous application method; that one wraps
 * a synchronous call in a task.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// ApplicationErrorHandler, NoProtected and the PerCall behavior apply at class level, so they
    /// cover every operation; PerCall gives each request its own instance holding only the
    /// IPessoaAppService given to the constructor.
    /// </summary>
    [ApplicationErrorHandler]
    [NoProtected]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class PessoaOutrasInformacoesModuleService : IPessoaOutrasInformacoesModuleService
    {
        private readonly IPessoaAppService _pessoaAppService;

        public PessoaOutrasInformacoesModuleService(IPessoaAppService pessoaAppService)
        {
            _pessoaAppService = pessoaAppService;
        }

        /// <summary>
        /// pessoaReferencia is not checked here; an empty or unknown reference goes straight to
        /// ObterOutrasInformacoes and its result is returned as is.
        /// </summary>
        [Permissao(SecurityAction.Demand,
          Modulo = MelriRaAccess.Modulo.CadastrosCentralPessoas,
          Direito = MelriRaAccess.Direito.Leitura)]
        public async Task<PessoaOutrasInformacoesDto> ObterOutrasInformacoes(string pessoaReferencia)
        {
            var pessoaOutrasInformacoesModuleService = await _pessoaAppService.ObterOutrasInformacoes(pessoaReferencia);
            return pessoaOutrasInformacoesModuleService;
        }

        /// <summary>
        /// dataInicial and dataFinal are forwarded exactly, so whether the range is inclusive, and
        /// what a dataFinal earlier than dataInicial yields, is decided by the application service.
        /// </summary>
        [Permissao(SecurityAction.Demand,
      Modulo = MelriRaAccess.Modulo.CadastrosCentralPessoas,
      Direito = MelriRaAccess.Direito.Leitura)]
        public async Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ObterHistoricosMovimentacaoPessoa(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var historicoMovimentacaoPessoaDtos = await _pessoaAppService.ObterHistoricosMovimentacaoPessoa(pessoaReferencia, dataInicial, dataFinal);
            return historicoMovimentacaoPessoaDtos;
        }

        /// <summary>
        /// Seller and technician histories share HistoricoMovimentacaoVendedorTecnicoDto; this
        /// operation and ObterHistoricosMovimentacaoTecnico differ only in the application method
        /// they call.
        /// </summary>
        [Permissao(SecurityAction.Demand,
  Modulo = MelriRaAccess.Modulo.CadastrosCentralPessoas,
  Direito = MelriRaAccess.Direito.Leitura)]
        public async Task<IEnumerable<HistoricoMovimentacaoVendedorTecnicoDto>> ObterHistoricosMovimentacaoVendedor(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var historicoMovimentacaoPessoaDtos = await _pessoaAppService.ObterHistoricosMovimentacaoVendedor(pessoaReferencia, dataInicial, dataFinal);
            return historicoMovimentacaoPessoaDtos;
        }


        [Permissao(SecurityAction.Demand,
Modulo = MelriRaAccess.Modulo.CadastrosCentralPessoas,
  Direito = MelriRaAccess.Direito.Leitura)]
        public async Task<IEnumerable<HistoricoMovimentacaoVendedorTecnicoDto>> ObterHistoricosMovimentacaoTecnico(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var historicoMovimentacaoPessoaDtos = await _pessoaAppService.ObterHistoricosMovimentacaoTecnico(pessoaReferencia, dataInicial, dataFinal);
            return historicoMovimentacaoPessoaDtos;
        }

        /// <summary>
        /// Commissions come back exactly as the application service lists them; no totals or
        /// filtering are applied here.
        /// </summary>
        [Permissao(SecurityAction.Demand,
Modulo = MelriRaAccess.Modulo.CadastrosCentralPessoas,
  Direito = MelriRaAccess.Direito.Leitura)]
        public async Task<IEnumerable<ComissaoDto>> ObterHistoricosComissaoVendedor(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var comissoes = await _pessoaAppService.ObterHistoricosComissaoVendedor(pessoaReferencia, dataInicial, dataFinal);
            return comissoes;
        }


        /// <summary>
        /// Returns HistoricoAcumuladoProdutoDto items, whereas ObterHistoricosServicosTecnico below
        /// returns HistoricoAcumuladoProdutoServicoDto.
        /// </summary>
        [Permissao(SecurityAction.Demand,
Modulo = MelriRaAccess.Modulo.CadastrosCentralPessoas,
  Direito = MelriRaAccess.Direito.Leitura)]
        public async Task<IEnumerable<HistoricoAcumuladoProdutoDto>> ObterHistoricosProdutosVendedor(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var historicoAcumulados= await _pessoaAppService.ObterHistoricosProdutosVendedor(pessoaReferencia, dataInicial, dataFinal);
            return historicoAcumulados;
        }

        [Permissao(SecurityAction.Demand,
Modulo = MelriRaAccess.Modulo.CadastrosCentralPessoas,
  Direito = MelriRaAccess.Direito.Leitura)]
        public async Task<IEnumerable<HistoricoAcumuladoProdutoServicoDto>> ObterHistoricosServicosTecnico(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var historicoAcumulados = await _pessoaAppService.ObterHistoricosServicosTecnico(pessoaReferencia, dataInicial, dataFinal);
            return historicoAcumulados;
        }


        [Permissao(SecurityAction.Demand,
Modulo = MelriRaAccess.Modulo.CadastrosCentralPessoas,
  Direito = MelriRaAccess.Direito.Leitura)]
        public async Task<IEnumerable<GestaoContratoDto>> ObterContratosPorPessoa(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            // ObterContratosPorPessoa is synchronous, so Task.Factory.StartNew runs it as a
            // separate task and the await resumes with its list; an exception it throws surfaces
            // at the await.
            var gestaoContratoDto= await Task.Factory.StartNew(() =>
            {
                return _pessoaAppService.ObterContratosPorPessoa(pessoaReferencia, dataInicial, dataFinal);
            });
            return gestaoContratoDto;
        }
   
    }
}
