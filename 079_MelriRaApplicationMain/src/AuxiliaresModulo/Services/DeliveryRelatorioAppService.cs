/*
 * Builds three delivery reports as DTO lists from read-only repositories: delivered orders per
 * courier, items sold on delivery sale documents summed per company and product, and non-cancelled
 * delivery items with the production environment (printer) that handles them. Each public method
 * composes a specification step by step, runs one repository query with it, then fills in company
 * names, products or printers in memory from lists loaded separately. When consolidado is false,
 * each method limits the query to the caller's company, usuarioIdentity.IdEmpresa. No state is
 * kept between calls beyond the injected repositories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class DeliveryRelatorioAppService : IDeliveryRelatorioAppService
    {
        /// <summary>
        /// Read-only repositories set once by the constructor; methods only call Find on them.
        /// </summary>
        private readonly IRepositoryRead<EntregaDelivery> _entregaDeliveryRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryRead<ProdutoServico> _produtoServicoRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<Impressora> _impressoraRepositoryRead;

        public DeliveryRelatorioAppService(IRepositoryRead<EntregaDelivery> entregaDeliveryRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead, IRepositoryRead<ProdutoServico> produtoServicoRepositoryRead,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IRepositoryRead<Impressora> impressoraRepositoryRead)
        {
            _entregaDeliveryRepositoryRead = entregaDeliveryRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _impressoraRepositoryRead = impressoraRepositoryRead;
        }

		/// <summary>
		/// A null or empty pessoaReferencia means every courier is included; consolidado true means
		/// every company.
		/// </summary>
		public IEnumerable<EntregaPorEntregadorDto> ObterEntregasPorEntregador(bool consolidado, string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // Each specification helper takes the previous specification and narrows it, so this
            // starts from deliveries in situation Entregue whose delivery date falls between
            // dataInicial and dataFinal.
            var spec = EntregaDeliverySpecification
                .PorDataEntrega(
                    EntregaDeliverySpecification.PorSituacao(SituacoesEntrega.Entregue),
                    dataInicial, dataFinal);

            if (!consolidado)
            {
                spec = EntregaDeliverySpecification.PorEmpresa(spec, usuarioIdentity.IdEmpresa);
            }

            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                spec = EntregaDeliverySpecification.PorEntregador(spec, pessoaReferencia);
            }

            var entregas = _entregaDeliveryRepositoryRead.Find(spec);


			// Active issuing companies are loaded once and matched by Id for each delivery; a
			// delivery whose company is not in this list gets null Empresa and CpfCnpjEmpresa.
			var empresas = _pessoaRepositoryRead.Find(PessoaSpecifications.PorAtivo(PessoaSpecifications.PorEmitente()));
            // ToList builds every DTO now, so the company lookups run during this call; a delivery
            // without a courier gets null Entregador and CpfCnpjEntregador.
            return entregas.Select(entregaDelivery => new EntregaPorEntregadorDto
            {
				Empresa = empresas.FirstOrDefault(a => a.Id == entregaDelivery.EmpresaReferencia)?.Nome,
				CpfCnpjEmpresa = empresas.FirstOrDefault(a => a.Id == entregaDelivery.EmpresaReferencia)?.CpfCnpjFormatado,
				Entregador = entregaDelivery.Entregador?.Nome,
                CpfCnpjEntregador = entregaDelivery.Entregador?.CpfCnpjFormatado,
                NumeroDav = entregaDelivery.Numero,
                Pessoa = entregaDelivery.NomeCliente,
                DataEmissaoDav = entregaDelivery.DataHoraEmissao,
                DataSaidaEntrega = entregaDelivery.DataHoraSaida,
                DataEntregaEfetuada = entregaDelivery.DataHoraEntrega,
                Bairro = entregaDelivery.Endereco.Bairro,
                Frete = entregaDelivery.TotalFrete,
                Total = entregaDelivery.Total,
                DescricaoTipoPagamentoDelivery = entregaDelivery.DescricaoTipoPagamentoDelivery.ToStringEmptyWhenNull()
            }).ToList();
        }

        /// <summary>
        /// Returns one row per company, product and unit price, with quantity, discount, other
        /// expenses and total summed over the matching items.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> ObterItensLancadosNoDelivery(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity)
        {
            // The ids of active products are used twice: in the query below and again to filter
            // individual items.
            var produtosServicos = _produtoServicoRepositoryRead.Find(ProdutoServicoSpecifications.Ativo());

            // The specification is built inside out: active movements (of the caller's company
            // unless consolidado), then emission date range, then situacao.Codigo, then active
            // product ids, and finally AND only documents of type DocumentoAuxiliarVendaDelivery.
            var spec = MovimentacaoSpecification.And(MovimentacaoSpecification.PorProdutoServicoReferencia(
                MovimentacaoSpecification.PorSituacao(MovimentacaoSpecification.PorDataHoraEmissao(!consolidado ? EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa) : EntitySpecification<Movimentacao>.Ativo(), dataInicial, dataFinal), situacao.Codigo),
                produtosServicos.Select(x => x.Id).ToArray()),
                MovimentacaoSpecification.PorTipo<DocumentoAuxiliarVendaDelivery>());

            var movimentacoes = _movimentacaoRepositoryRead.Find(spec);

            // Groups on the company reference, name and formatted CPF/CNPJ to get one entry per
            // distinct company among the found movements.
            var empresas = movimentacoes.GroupBy(movimentacao => new
            {
                movimentacao.Empresa.PessoaReferencia,
                movimentacao.Empresa.Nome,
                movimentacao.Empresa.CpfCnpjFormatado
            }).Select(x => new
            {
                x.Key.CpfCnpjFormatado,
                x.Key.Nome,
                x.Key.PessoaReferencia,
            });

            var resultado = new List<ItemMovimentadoDto>();
            foreach (var empresa in empresas)
            {
                // Keeps items of this company's movements that are IItemDocumentoAuxiliar, not
                // cancelled, with a fiscal operation that moves both stock and finances, and whose
                // product is in the active list; the id array is rebuilt for each item checked.
                var itens =
                    movimentacoes.Where(m => m.EmpresaReferencia.Equals(empresa.PessoaReferencia)).SelectMany(m => m.Itens.OfType<IItemDocumentoAuxiliar>()
                        .Where(i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro && i.ProdutoServico.ProdutoServicoReferencia.In(produtosServicos.Select(x => x.Id).ToArray())));

                // Every item kept above must also be IItemDocumentoAuxiliarProduto, or the cast
                // throws InvalidCastException. Items are grouped by product, code, description and
                // unit price, so two items of one product at 5.00 with quantities 2 and 3 become
                // one row with Quantidade 5, while the same product at 6.00 makes a second row.
                // Each row gathers the stock movements of its items and goes through
                // ProcessarEstoque before being added.
                resultado.AddRange(itens.Select(a => new
                {
                    a.ProdutoServicoEmpresaReferencia,
                    a.ProdutoServico.CodigoInterno,
                    a.ProdutoServico.Descricao,
                    a.Quantidade,
                    a.PrecoUnitario,
                    a.TotalDesconto,
                    a.TotalOutrasDespesas,
                    a.Total,
                    ((IItemDocumentoAuxiliarProduto)a).EstoqueMovimentacao
                })
                .GroupBy(item => new
                {
                    item.ProdutoServicoEmpresaReferencia,
                    item.CodigoInterno,
                    item.Descricao,
                    item.PrecoUnitario
                }).Select(g => new ItemMovimentadoDto
                {
                    CodigoInterno = g.Key.CodigoInterno,
                    Descricao = g.Key.Descricao,
                    Preco = g.Key.PrecoUnitario,
                    Quantidade = g.Sum(x => x.Quantidade),
                    Desconto = g.Sum(x => x.TotalDesconto),
                    OutrasDespesas = g.Sum(x => x.TotalOutrasDespesas),
                    Total = g.Sum(x => x.Total),
                    Estoque = g.Select(i => i.EstoqueMovimentacao.ProjectedAsDto()).ToList(),
                    Empresa = empresa.Nome,
                    CnpjEmpresa = empresa.CpfCnpjFormatado

                }.ProcessarEstoque()));
            }

            // Rows are appended company by company, in the order the companies were grouped.
            return resultado;
        }

        /// <summary>
        /// Returns one row per non-cancelled item of each delivery, with its company, scheduled
        /// delivery or pickup time, customer and production environment.
        /// </summary>
        public IEnumerable<ItemEntregaProgramadaDto> ObterItensPorAmbienteProducao(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity)
        {
            // Active printers and active issuing companies are loaded once and looked up for every
            // item.
            var impressoras = _impressoraRepositoryRead.Find(EntitySpecification<Impressora>.Ativo());
            var empresas = _pessoaRepositoryRead.Find(PessoaSpecifications.PorAtivo(PessoaSpecifications.PorEmitente()));
            // The range starts at the beginning of dataInicial's day and ends at dataFinal passed
            // through ToFinalDia.
            var spec = EntregaDeliverySpecification.PorDataHoraEntregaRetirada(dataInicial.Date, dataFinal.ToFinalDia());
            // A situation code of 0 applies no situation filter, so deliveries in any situation
            // are included.
            if (!situacao.Codigo.Equals(0))
            {
                spec = EntregaDeliverySpecification.PorSituacao(spec, situacao.Codigo);
            }
            // Applied after the optional situation filter; the order does not change the result,
            // since each call only narrows.
            if (!consolidado)
            {
                spec = EntregaDeliverySpecification.PorEmpresa(spec, usuarioIdentity.IdEmpresa);
            }

            var entregas = _entregaDeliveryRepositoryRead.Find(spec);

            var resultado = new List<ItemEntregaProgramadaDto>();
            // Each delivery's non-cancelled items are flattened into the result, so a delivery
            // with three live items adds three rows.
            foreach (var entregaDelivery in entregas)
            {
                // The item's ImpressoraReferencia is parsed with HelperObjectId.TryParseReferencia
                // and compared with each printer Id; with no matching active printer
                // DescricaoAmbienteProducao is an empty string.
                resultado.AddRange(entregaDelivery.ItensDelivery.Where(x=>!x.Cancelado).Select(itemEntregaDelivery => new ItemEntregaProgramadaDto
                {
                    Empresa = empresas.FirstOrDefault(a => a.Id == entregaDelivery.EmpresaReferencia)?.Nome,
                    CpfCnpjEmpresa = empresas.FirstOrDefault(a => a.Id == entregaDelivery.EmpresaReferencia)?.CpfCnpjFormatado,
                    DataHoraEntregaRetirada = entregaDelivery.DataHoraEntregaRetirada,
                    DescricaoAmbienteProducao = impressoras.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(itemEntregaDelivery.ImpressoraReferencia)))?.Descricao.ToStringEmptyWhenNull() ?? string.Empty,
                    CodigoInternoItem = itemEntregaDelivery.CodigoInterno.ToStringEmptyWhenNull(),
                    DescricaoItem = itemEntregaDelivery.Descricao.ToStringEmptyWhenNull(),
                    Numero = entregaDelivery.Numero,
                    PessoaNome = entregaDelivery.NomeCliente.ToStringEmptyWhenNull(),
                    Quantidade = itemEntregaDelivery.Quantidade
                }));
            }

            // The list keeps the order of the deliveries returned by the query, with items in
            // their order within each delivery.
            return resultado;
        }
    }
}
