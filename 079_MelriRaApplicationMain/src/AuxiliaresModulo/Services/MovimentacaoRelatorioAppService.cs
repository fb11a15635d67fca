/*
 * Builds report data from one company's stored fiscal movements: totals per CFOP, electronic
 * fiscal documents whose XML file cannot be found, and correction letters in a given situation.
 * Each report method nests specification calls around an active-per-company base filter, runs one
 * read query, and then filters and projects the results into DTOs in memory. The repositories are
 * injected through the constructor and are only read from, so the methods share no mutable state
 * and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Departamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {
        /// <summary>
        /// Read-side repositories, assigned once in the constructor and never reassigned; the
        /// report methods below query movements, people and correction letters through them.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<Inutilizacao> _inutilizacaoRepositoryRead;
        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;
        private readonly IRepositoryRead<CartaCorrecaoBase> _cartaCorrecaoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryEmpresaRead<MovimentacaoCtrc> _movimentacaoCtrcRepositoryRead;
        private readonly ITributacaoFederalRepositoryRead _tributacaoFederalRepositoryRead;
        private readonly IProdutoServicoRepositoryRead _produtoServicoRepositoryRead;
        private readonly IRepositoryRead<SubGrupo> _subGrupoRepositoryRead;
        private readonly IRepositoryRead<Departamento> _departamentoRepositoryRead;
        private readonly IRepositoryRead<Marca> _marcaRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        /// <summary>
        /// Stores every dependency as given, with no null checks, so a missing repository only
        /// shows up when a method first uses it.
        /// </summary>
        public MovimentacaoRelatorioAppService(
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IRepositoryRead<Inutilizacao> inutilizacaoRepositoryRead,
            IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead,
            IRepositoryRead<CartaCorrecaoBase> cartaCorrecaoRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryEmpresaRead<MovimentacaoCtrc> movimentacaoCtrcRepositoryRead,
            ITributacaoFederalRepositoryRead tributacaoFederalRepositoryRead,
            IProdutoServicoRepositoryRead produtoServicoRepositoryRead,
            IRepositoryRead<SubGrupo> subGrupoRepositoryRead,
            IRepositoryRead<Departamento> departamentoRepositoryRead,
            IRepositoryRead<Marca> marcaRepositoryRead,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead
        )
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _inutilizacaoRepositoryRead = inutilizacaoRepositoryRead;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _cartaCorrecaoRepositoryRead = cartaCorrecaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _movimentacaoCtrcRepositoryRead = movimentacaoCtrcRepositoryRead;
            _tributacaoFederalRepositoryRead = tributacaoFederalRepositoryRead;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _subGrupoRepositoryRead = subGrupoRepositoryRead;
            _departamentoRepositoryRead = departamentoRepositoryRead;
            _marcaRepositoryRead = marcaRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
        }
        
        /// <summary>
        /// Returns each matching fiscal document with its per-item CFOP values, plus one CFOP total
        /// list summed across all of those documents.
        /// </summary>
        public async Task<DadosRelatorioTotalMovimentadoPorCfopDto> ObterDadosRelatorioTotalMovimentadoPorCfop(DateTime dataInicial, DateTime dataFinal,
            CodigoDescricaoDto situacao, CodigoDescricaoDto origem, string idEmpresa)
        {
            // Filters apply from the inside out: active for the company, then emission date
            // between the two dates, then origin code, then situation code, then the outermost
            // NFC-e versus financial-item filter.
            var specification =
                MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorSituacao(
                        MovimentacaoSpecification.PorOrigem(
                            MovimentacaoSpecification.PorDataEmissao(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa), dataInicial, dataFinal), origem.Codigo),
                        situacao.Codigo));

            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(specification);

            var dadosRelatorio = new DadosRelatorioTotalMovimentadoPorCfopDto();
            var listaDetalhes = new List<RelatorioTotalMovimentadoDetalheMovimentacaoDto>();

            // Movements that match the specification but are not DocumentoFiscal are dropped here,
            // and their items never reach the CFOP totals.
            foreach (var movimentacao in movimentacoes.OfType<DocumentoFiscal>())
            {
                // DetalhesCfop is a deferred Select, so its projection runs again on each
                // enumeration. Only items that implement IItemDocumentoFiscal contribute. The
                // "0000" format pads the CFOP code to four digits, so 102 becomes "0102".
                listaDetalhes.Add(new RelatorioTotalMovimentadoDetalheMovimentacaoDto
                {
                    Data = movimentacao.DataHoraEmissao,
                    Numero = movimentacao.Numero,
                    Serie = movimentacao.Serie.ToStringEmptyWhenNull(),
                    Origem = movimentacao.Tipo.RetornarDescricao(),
                    ValorTotal = movimentacao.Total,
                    DetalhesCfop = movimentacao.Itens.OfType<IItemDocumentoFiscal>().Select(item => new DadosRelatorioTotalMovimentadoPorCfopDetalheCfopDto
                    {
                        Descricao = item.OperacaoFiscal.Cfop.Descricao.ToStringEmptyWhenNull(),
                        Cfop = item.OperacaoFiscal.Cfop.Codigo.ToString("0000"),
                        Valor = item.TotalLiquido
                    })
                });
            }

            // Copies the detail list into the DTO, which the aggregation below then reads back.
            dadosRelatorio.DetalhesMovimentacao = listaDetalhes.ToListEmptyWhenNull();

            // Grouping uses the pair of code and description, so one CFOP code with two different
            // descriptions yields two rows. For example, items with CFOP 5102 valued 10 and 15
            // under the same description collapse into one row valued 25.
            dadosRelatorio.DetalhesCfop = dadosRelatorio.DetalhesMovimentacao
                .SelectMany(x => x.DetalhesCfop)
                .GroupBy(g => new { g.Cfop, g.Descricao })
                .Select(x => new DadosRelatorioTotalMovimentadoPorCfopDetalheCfopDto
                {
                    Descricao = x.Key.Descricao.ToStringEmptyWhenNull(),
                    Cfop = x.Key.Cfop,
                    Valor = x.Sum(y => y.Valor)
                })
                .ToListEmptyWhenNull();

            return dadosRelatorio;
        }

        /// <summary>
        /// Lists concluded or cancelled electronic documents issued between the dates whose
        /// expected XML file comes back empty from the file generator.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoSemXmlDto>> DocumentosFiscaisEletronicosSemXml(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // The innermost filter keeps active concluded or cancelled movements of the company
            // with origin 101. OrPorTipo then brings in the NotaFiscalEletronicaEntrada type, and
            // the emission date range wraps the whole expression.
            var documentosFiscaisEletronicos = await _movimentacaoRepositoryRead.FindAsync(
                MovimentacaoSpecification.PorData(
                    MovimentacaoSpecification.OrPorTipo<Domain.Main.Aggregates.MovimentacoesAgg.Entradas.NotaFiscalEletronicaEntrada>(
                        MovimentacaoSpecification.PorOrigem(
                            MovimentacaoSpecification.PorSituacaoConcluidoOuCancelado(
                                EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)), 
                            101)), 
                    new Emissao(), dataInicial, dataFinal));

            var movimentacoesEletronicas = documentosFiscaisEletronicos;
            // Returning early skips the company lookup and the file generator when nothing
            // matched.
            if (!movimentacoesEletronicas.Any())
                return Enumerable.Empty<MovimentacaoSemXmlDto>();

            // XML lookups are scoped by the company's CpfCnpj, which is read from the person
            // record whose id is parsed from the user's IdEmpresa.
            var geradorArquivos = new GeradorArquivos(_pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)).CpfCnpj);
            
            var dadosminiRelatorio = new List<MovimentacaoSemXmlDto>();
            // Only DocumentoFiscalEletronico instances are checked, because the lookups below need
            // their ChaveAcesso.
            foreach (var movimentacao in movimentacoesEletronicas.OfType<DocumentoFiscalEletronico>())
            {
                // Both flags start true, and at most one of them can be cleared below. A document
                // in any situation other than concluded or cancelled therefore never enters the
                // report.
                var itemRelatorioSemXml = new MovimentacaoSemXmlDto
                {
                    Pessoa = movimentacao.Pessoa.Nome.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                    Numero = movimentacao.Numero,
                    DataEmissao = movimentacao.DataHoraEmissao,
                    Serie = movimentacao.Serie.ToStringEmptyWhenNull(),
                    Situacao = movimentacao.Situacao.Descricao.ToStringEmptyWhenNull(),
                    Origem = movimentacao.Tipo.RetornarDescricao(),
                    ValorTotal = movimentacao.Total,
                    PossuiXmlCancelado = true,
                    PossuiXmlAutorizado = true
                };

                // A concluded document is checked only for its authorized XML, and a cancelled one
                // only for its cancellation XML; an empty or null result counts as missing.
                if (movimentacao.Situacao.Is<Concluido>())
                {
                    if (string.IsNullOrEmpty(geradorArquivos.ObterXmlPastaAutorizado(movimentacao.ChaveAcesso)))
                    {
                        itemRelatorioSemXml.PossuiXmlAutorizado = false;
                    }
                }
                else if (movimentacao.Situacao.Is<Cancelado>())
                {
                    if (string.IsNullOrEmpty(geradorArquivos.ObterXmlPastaCancelamento(movimentacao.ChaveAcesso)))
                    {
                        itemRelatorioSemXml.PossuiXmlCancelado = false;
                    }
                }

                // A document is reported when either of its expected XML files is missing;
                // documents with every expected file present are left out.
                if (!itemRelatorioSemXml.PossuiXmlAutorizado || !itemRelatorioSemXml.PossuiXmlCancelado)
                {
                    dadosminiRelatorio.Add(itemRelatorioSemXml);
                }
            }

            return dadosminiRelatorio;
        }

        /// <summary>
        /// Returns the company's active correction letters dated between the two dates whose
        /// situation matches the given code, ordered by document access key, then sequence, then
        /// date and time.
        /// </summary>
        public async Task<IEnumerable<CartaCorrecaoDto>> ObterCartasCorrecao(DateTime dataInicial, DateTime dataFinal, int situacao, IUsuarioIdentity usuarioIdentity)
        {
            // The synchronous repository calls run inside a task started with
            // Task.Factory.StartNew so that the method can be awaited.
            var listaCartasCorrecao = await Task.Factory.StartNew(() =>
            {
                // The integer is cast to SituacaoCartaCorrecao without a range check, so a value
                // outside the defined members simply matches no letters.
                var situacaoEnum = (SituacaoCartaCorrecao)situacao;
                var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));

                // The query narrows by date and by the company's CpfCnpj after
                // RemoveCaracteresAlfanumerico. The situation test, the CartaCorrecao type test,
                // the projection and the sorting all run in memory on the returned letters.
                return _cartaCorrecaoRepositoryRead.Find(
                    CartaCorrecaoSpecification.PorCnpjEmpresa(
                        CartaCorrecaoSpecification.PorData(
                            EntitySpecification<CartaCorrecaoBase>.Ativo(), dataInicial, dataFinal),
                        empresa.CpfCnpj.RemoveCaracteresAlfanumerico()))
                            .Where(x => x.Situacao == situacaoEnum)
                            .OfType<CartaCorrecao>()
                            .ProjectedAsCollectionDto()
                            .OrderBy(x => x.ChaveAcessoDocumentoFiscal)
                            .ThenBy(x => x.Sequencia)
                            .ThenBy(x => x.DataHora)
                            .ToListEmptyWhenNull();
            });

            // The awaited list comes back as the result, empty when no letters match.
            return listaCartasCorrecao;
        }
    }
}
