/*
 * Builds a report of controlled medicines sold in one therapeutic class within a date range. It
 * first loads the active medicine products of that class. It then finds concluded, normal-purpose
 * sale movements of six fiscal document types that reference those products, across all companies
 * when consolidated or only the user's company otherwise. The movements are reduced to one entry
 * per company and to documents carrying only their qualifying items. These are then joined into
 * one row per positive stock entry, with document, product, lot and company data.
 */
namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
    using MelriRa.Application.Core.Services;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ClassesTerapeutica;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using MelriRa.Infrastructure.Crosscutting.Model;
    using MoreLinq;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Returns a materialized list, which is empty when nothing matches; classeTerapeuticaDto
        /// must not be null, since its Codigo is read both to build the class and to filter items.
        /// </summary>
        public IEnumerable<MedicamentoControladoMovimentadoDto> MedicamentosControladosVendidos(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto classeTerapeuticaDto, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            var classeTerapeutica = FluentFactory<ClasseTerapeuticaFactory>.Init().Criar(classeTerapeuticaDto.Codigo);

            // The product set serves twice: its ids restrict the movement query, and it is
            // searched again below for the registration-number fallback.
            var produtoServicoResultado = _produtoServicoRepositoryRead.Find(ProdutoServicoSpecifications.PorClasseTerapeutica(ProdutoServicoSpecifications.PorTipo(ProdutoServicoSpecifications.Ativo(), TipoProdutoServico.Medicamento),
                                                                                           classeTerapeutica));
            // The consolidado flag picks the base filter: active movements of every company, or
            // active ones of usuarioIdentity.IdEmpresa only. The date, referenced-product and
            // status filters are layered on that, and the result is ANDed with an OR over the six
            // document types in the OrPorTipo/PorTipo chain.
            var movimentacoesSpecification = MovimentacaoSpecification.And(
                    MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                        MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                            MovimentacaoSpecification.PorProdutoServicoReferencia(
                                MovimentacaoSpecification.PorDataEmissao(
                                    MovimentacaoSpecification.PorSituacaoConcluido(consolidado ? EntitySpecification<Movimentacao>.Ativo() : EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)), dataInicial, dataFinal), produtoServicoResultado.Select(x => x.Id).ToArray()))),
                                                                           MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                                                                               MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                                                                                   MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                                                                                       MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                                                                                           MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                                                                                               MovimentacaoSpecification.PorTipo<CupomFiscal>(
                                                                                                   )))))));
            var movimentacoesResultado = _movimentacaoRepositoryRead.Find(movimentacoesSpecification);

            // Groups by PessoaReferencia so each company appears once, even in consolidated mode;
            // name and formatted CPF/CNPJ are taken from the last movement of each group.
            var empresas = movimentacoesResultado
                .GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia })
                .Select(x => new { x.Last().Empresa.CpfCnpjFormatado, x.Last().Empresa.Nome, x.Key.PessoaReferencia })
                .ToListEmptyWhenNull();

            // Only DocumentoFiscal instances are kept. An item qualifies when it is not cancelled,
            // its fiscal operation moves both stock and finance, its stock movement is an
            // EstoqueBaseMovimentacao, and its product snapshot is a MedicamentoHistorico whose
            // recorded class code equals the requested one.
            var documentosFiscais = movimentacoesResultado
                .OfType<DocumentoFiscal>()
                .Select(documentoFiscal => new
                {
                    documentoFiscal.Numero,
                    documentoFiscal.Serie,
                    documentoFiscal.DataHoraEmissao,
                    documentoFiscal.Tipo,
                    documentoFiscal.EmpresaReferencia,
                    documentoFiscal.Empresa,
                    Itens = documentoFiscal.Itens.OfType<IItemDocumentoFiscalProduto>()
                        .Where(i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro && i.EstoqueMovimentacao.Is<EstoqueBaseMovimentacao>() && i.ProdutoServico is MedicamentoHistorico && i.ProdutoServico.To<MedicamentoHistorico>().ClasseTerapeutica.Codigo.Equals(classeTerapeuticaDto.Codigo)).ToListEmptyWhenNull()
                })
                .ToListEmptyWhenNull();

            // For each company, walks its documents, their items and each stock entry of the
            // item's movement. The as cast cannot yield null here, because the item filter above
            // already required EstoqueBaseMovimentacao. Entries with zero or negative quantity are
            // dropped. For example, an item whose movement lists lots of 3 and 2 units gives two
            // rows.
            var xx = from empresa in empresas
                     from movimentacao in documentosFiscais.Where(documentoFiscal => documentoFiscal.Empresa.PessoaReferencia == empresa.PessoaReferencia)
                     let itens = movimentacao.Itens
                     from item in itens
                     let estoque = item.EstoqueMovimentacao as EstoqueBaseMovimentacao
                     from itemEstoque in estoque.Lista
                     where itemEstoque.Quantidade > decimal.Zero
                     let medicamento = produtoServicoResultado.FirstOrDefault(produtoServico => produtoServico.Id.Equals(itemEstoque.ProdutoServicoReferencia)) as Medicamento
                     let estoqueLote = itemEstoque as ItemEstoqueLote
                     select new MedicamentoControladoMovimentadoDto
                     {
                         // Lote is empty when the stock entry is not an ItemEstoqueLote. The
                         // registration number prefers the sale-time snapshot, then the current
                         // Medicamento found by product id, then an empty string.
                         Numero = movimentacao.Numero,
                         DataVenda = movimentacao.DataHoraEmissao,
                         Origem = movimentacao.Tipo.RetornarDescricao(),
                         Serie = movimentacao.Serie,
                         Descricao = item.ProdutoServico.Descricao,
                         Codigo = item.ProdutoServico.CodigoInterno,
                         Quantidade = itemEstoque.Quantidade,
                         Lote = estoqueLote?.Numero ?? string.Empty,
                         RegistroMinisterioSaude = item.ProdutoServico.To<MedicamentoHistorico>()?.RegistroMinisterioSaude ?? medicamento?.RegistroMinisterioSaude ?? string.Empty,
                         Empresa = empresa.Nome,
                         CnpjEmpresa = empresa.CpfCnpjFormatado,
                     };
            // Materializes the query once, so the per-row FirstOrDefault searches over the product
            // set are not repeated when callers enumerate the result again.
            return xx.ToList();
        }
    }
}
