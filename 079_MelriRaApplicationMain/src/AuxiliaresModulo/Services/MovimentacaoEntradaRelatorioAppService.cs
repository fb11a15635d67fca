/*
 * Read-only reports over incoming stock movements: manifestations, CTRC movements, purchases
 * grouped by supplier and purchased items. Each method reads from injected repositories through
 * field conditions or composed specifications and returns DTOs, so the public methods share no
 * state and can be called in any order. Company scope comes from usuarioIdentity.IdEmpresa, except
 * where the consolidado flag drops it in favour of every active record. The two purchase reports
 * also shape the data in memory. One totals documents per supplier and works out each supplier's
 * percentage share, and the other flattens the items of matching fiscal documents, grouped by
 * issuing company.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas.ManifestacoesDestinatario;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas.MovimentacaoCtrcProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoEntradaRelatorioAppService : IMovimentacaoEntradaRelatorioAppService
    {
        /// <summary>
        /// Repository handles are assigned once in the constructor and only read afterwards.
        /// </summary>
        private readonly IRepositoryEmpresaRead<ManifestacaoDestinatario> _manifestacaoDestinatarioRepositoryRead;
        private readonly IRepositoryEmpresaRead<MovimentacaoCtrc> _movimentacaoCtrcRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<ProdutoServico> _produtoServicoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public MovimentacaoEntradaRelatorioAppService(IRepositoryEmpresaRead<MovimentacaoCtrc> movimentacaoCtrcRepositoryRead,
                                                        IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                                        IRepositoryRead<ProdutoServico> produtoServicoRepositoryRead,
                                                        IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                                        IPessoaRepositoryRead pessoaRepositoryRead,
                                                        IRepositoryEmpresaRead<ManifestacaoDestinatario> manifestacaoDestinatarioRepositoryRead)

        {
            _movimentacaoCtrcRepositoryRead = movimentacaoCtrcRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _manifestacaoDestinatarioRepositoryRead = manifestacaoDestinatarioRepositoryRead;
        }

        /// <summary>
        /// The three conditions go to GetByFields: same company, active, and emission time between
        /// the two dates taken at their Date part. ObjectId.Parse fails if IdEmpresa is not a valid
        /// ObjectId string.
        /// </summary>
        public IEnumerable<ManifestacaoDestinatarioDto> ObterManifestacoesDestinatario(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            return
                ManifestacaoDestinatarioProjection.ProjectedAsCollectionDto(_manifestacaoDestinatarioRepositoryRead.GetByFields(x => x.EmpresaReferencia.Equals(ObjectId.Parse(usuarioIdentity.IdEmpresa)),
                                                                                                                    x => x.Ativo,
                                                                                                                    x => x.DataHoraEmissao >= dataInicial.Date && x.DataHoraEmissao <= dataFinal.Date));
        }

        /// <summary>
        /// An empty or null pessoaReferencia returns the company's active, non-cancelled CTRCs used
        /// in the range. Otherwise the query also requires the emitter to be that person, and its
        /// filters are the person, company, active and date conditions.
        /// </summary>
        public IEnumerable<MovimentacaoCtrcDto> ObterMovimentacoesCtrc(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            if (string.IsNullOrEmpty(pessoaReferencia))
            {
                return MovimentacaoCtrcProjection.ProjectedAsCollectionDto(_movimentacaoCtrcRepositoryRead.GetByFields(x => x.EmpresaReferencia.Equals(ObjectId.Parse(usuarioIdentity.IdEmpresa)),
                    x => x.Ativo,
                    x => !x.Cancelado,
                    x => x.DataUtilizacao >= dataInicial.Date && x.DataUtilizacao <= dataFinal.Date));
            }
            return MovimentacaoCtrcProjection.ProjectedAsCollectionDto(
                _movimentacaoCtrcRepositoryRead.GetByFields(x => x.Emissor.PessoaReferencia.Equals(ObjectId.Parse(pessoaReferencia)) && x.EmpresaReferencia.Equals(ObjectId.Parse(usuarioIdentity.IdEmpresa)),
                    x => x.Ativo,
                    x => x.DataUtilizacao >= dataInicial.Date && x.DataUtilizacao <= dataFinal.Date));
        }


        /// <summary>
        /// Purchase totals per supplier over a date range; codigoTipoFiltro selects the
        /// TiposFiltroData value that PorData receives.
        /// </summary>
        public IEnumerable<MovimentacaoPorPessoaDto> ComprasPorFornecedor(DateTime dataInicial, DateTime dataFinal,
            int codigoTipoFiltro, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            var tipoFiltroData = TiposFiltroData.ObterPorCodigo(codigoTipoFiltro);

            // Specifications wrap from the innermost outwards. The base is every active movement
            // when consolidado is true, otherwise active movements of the user's company. It is
            // then narrowed to DocumentoFiscal, concluded situation, the date range,
            // normal-purchase emission purpose and the purchase, import or rural-producer
            // operation nature.
            var movimentacoes = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorNaturezaOperacaoCompraImportacaoProdutorRural(
                MovimentacaoSpecification.PorFinalidadeEmissaoNormalCompra(
                    MovimentacaoSpecification.PorData(
                        MovimentacaoSpecification.PorSituacaoConcluido(MovimentacaoSpecification.PorTipo<DocumentoFiscal>(
                                consolidado
                                    ? (ISpecification<Movimentacao>)EntitySpecification<Movimentacao>.Ativo()
                                    : EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa))
                        ), tipoFiltroData, dataInicial.Date, dataFinal.ToFinalDia()))));

            // OfType keeps entry movements, and Cast then requires each to be a DocumentoFiscal.
            // Grouping on both reference and name gives separate rows for the same person under
            // two different names. UltimaCompra is the emission date of the last document in
            // enumeration order, not necessarily the latest date.
            var group = movimentacoes
                .OfType<IMovimentacaoEntrada>()
                .Cast<DocumentoFiscal>()
                .GroupBy(m => new { m.Pessoa.PessoaReferencia, m.Pessoa.Nome })
                .Select(arg => new { arg.Key.PessoaReferencia, arg.Key.Nome, UltimaCompra = arg.Last().DataHoraEmissao, Total = arg.Sum(x => x.Total) })
                .ToListEmptyWhenNull();

            // Participacao is the supplier's share of the grand total, summed again from the
            // grouped list for each row. For example, totals of 300 and 100 give 75 and 25.
            return group.Select(g => new MovimentacaoPorPessoaDto()
            {
                Total = g.Total,
                Nome = g.Nome,
                Participacao = (g.Total * 100 / group.Sum(x => x.Total)),
                DataUltimaMovimentacao = g.UltimaCompra
            });
        }


        /// <summary>
        /// Item-level purchase report. It finds the target products first, then the documents
        /// containing them, then emits one DTO per matching item, labelled with the issuing
        /// company.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> ObterItensCompradosComDadosPessoa(
            DateTime dataInicial,
            DateTime dataFinal,
            TipoProdutoServico tipo,
            bool consolidado, int naturezaOperacao, string pessoaReferencia, string produtoServicoReferencia,
            IUsuarioIdentity usuarioIdentity)
        {
            // A specific produtoServicoReferencia replaces the type filter instead of being
            // combined with it.
            ISpecification<ProdutoServico> filtrarPorProdutoServico = ProdutoServicoSpecifications.PorTipo(tipo);
            if (!string.IsNullOrEmpty(produtoServicoReferencia))
            {
                filtrarPorProdutoServico = ProdutoServicoSpecifications.PorProdutoServicoId(produtoServicoReferencia);
            }

            // The resulting product ids are used twice: to select movements and later to keep only
            // matching items.
            var produtosServicos = _produtoServicoRepositoryRead.Find(filtrarPorProdutoServico);


            // Company or consolidated scope, the person, concluded situation, the emission-date
            // range and any of the product ids are combined, via And, with the document type
            // condition. That condition requires an electronic entry invoice or a purchase invoice
            // whose operation nature is not a return.
            var filtrarPorDocumentoFiscal = MovimentacaoSpecification.And(
                    MovimentacaoSpecification.PorProdutoServicoReferencia(
                         MovimentacaoSpecification.PorDataEmissao(
                             MovimentacaoSpecification.PorSituacaoConcluido(
                                 MovimentacaoSpecification.PorPessoa(consolidado
                                     ? (ISpecification<Movimentacao>)EntitySpecification<Movimentacao>.Ativo()
                                     : EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                                     , pessoaReferencia)
                             ), dataInicial, dataFinal), produtosServicos.Select(x => x.Id).ToArray()),
                             MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(
                                 MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaEntrada>(
                                     MovimentacaoSpecification.PorTipo<NotaFiscalCompra>())));

            // A naturezaOperacao of zero or less leaves the operation nature unfiltered.
            if (naturezaOperacao > 0)
            {
                filtrarPorDocumentoFiscal =
                    MovimentacaoSpecification.PorNaturezaOperacao(filtrarPorDocumentoFiscal, naturezaOperacao);
            }


            var movimentacoes = _movimentacaoRepositoryRead.Find(filtrarPorDocumentoFiscal);

            var pessoas =
                _pessoaRepositoryRead.GetIn(x => x.Id,
                    movimentacoes.Select(y => y.Pessoa.PessoaReferencia)).ToListEmptyWhenNull();

            // One entry per issuing company reference; the name and formatted CPF/CNPJ are taken
            // from the last movement of each group.
            var lstEmpresas = movimentacoes
                    .GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia })
                    .Select(x => new
                    {
                        x.Last().Empresa.CpfCnpjFormatado,
                        x.Last().Empresa.Nome,
                        x.Key.PessoaReferencia

                    })

                    .ToListEmptyWhenNull();

            // Output order follows the company groups first and then the movement order within
            // each company.
            var lstDto = new List<ItemMovimentadoDto>();

            // Each movement belongs to exactly one company group, because the groups are keyed on
            // the same Empresa.PessoaReferencia used in the filter below.
            foreach (var empresa in lstEmpresas)
            {
                foreach (var movimentacao in movimentacoes.Where(x => x.Empresa.PessoaReferencia == empresa.PessoaReferencia))
                {
                    // A movement qualifies when it contains any of the products, so its other
                    // items are dropped here. Only IItemDocumentoFiscal items whose product is in
                    // the preloaded list remain.
                    var itensMovimentacoes = movimentacao.Itens.OfType<IItemDocumentoFiscal>()
                        .Where(x => produtosServicos.Select(y => y.Id).Contains(x.ProdutoServicoReferencia));

                    // Unit cost is the item total divided by quantity and passed through
                    // HelperDecimal.Round; a total of 100 over 4 units gives 25. Quantity becomes
                    // Int64 through Convert, which rounds to the nearest integer with midpoints
                    // going to even, so 2.5 becomes 2. The person fields carry the issuing
                    // company's data, not the movement's counterpart.
                    lstDto.AddRange(itensMovimentacoes
                        .Select(x =>
                            new
                            {
                                x.MovimentacaoReferencia,
                                x.ProdutoServicoReferencia,
                                ProdutoServicoCodigo = x.ProdutoServico.Codigo,
                                x.TotalDocumentoFiscalItem,
                                x.Quantidade,
                                x.ProdutoServico.Nome,
                                x.EntradaEstoque.NumeroSerie,
                                x.EntradaEstoque.Lote,
                                x.TipoGeracaoFinanceiro,
                                x.EntradaEstoque.Codigo,
                                x.EntradaEstoque.EntradaEstoqueReferencia,
                                x.EntradaEstoque.DataHoraEntrada,
                                x.EntradaEstoque.DataValidadeLote,
                                x.ProdutoServico.CodigoBarras
                            })
                        .Select(x => new ItemMovimentadoDto
                        {
                            MovimentacaoReferencia = x.MovimentacaoReferencia,
                            ProdutoServicoReferencia = x.ProdutoServicoReferencia,
                            ProdutoServicoCodigo = x.ProdutoServicoCodigo,
                            PrecoCustoUnitario = HelperDecimal.Round(Convert.ToDecimal(x.TotalDocumentoFiscalItem) / x.Quantidade),
                            TotalDocumentoFiscalItem = x.TotalDocumentoFiscalItem,
                            Quantidade = Convert.ToInt64(x.Quantidade),
                            Nome = x.Nome,
                            NumeroSerie = x.NumeroSerie,
                            Lote = x.Lote,
                            TipoGeracaoFinanceiro = x.TipoGeracaoFinanceiro,
                            CodigoBarras = HelperString.ToLimpaCodigoBarras(x.CodigoBarras),
                            CodigoGeracaoEntradaEstoque = x.Codigo,
                            EntradaEstoqueReferencia = x.EntradaEstoqueReferencia,
                            DataEntradaEstoque = x.DataHoraEntrada,
                            DataValidadeLote = x.DataValidadeLote,
                            PessoaCpfCnpjFormatado = empresa.CpfCnpjFormatado,
                            PessoaNomeMovimentacao = empresa.Nome
                        }));
                }
            }

            // The list is empty when no movement or item matches.
            return lstDto;
        }
    }
}
