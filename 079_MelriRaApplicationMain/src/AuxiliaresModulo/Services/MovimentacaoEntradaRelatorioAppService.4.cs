/*
 * Builds a report of medicine purchase entries for one therapeutic class. It first loads active
 * medicine products of that class, then finds concluded, normal-emission movements in the date
 * range that reference those products, limited by a type specification built from
 * NotaFiscalEletronicaEntrada and NotaFiscalCompra. The movements are paired with their company
 * and flattened down to stock entries, producing one DTO per stock entry with positive quantity.
 * The product list is reused at the end to fill in medicine data.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ClassesTerapeutica;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoEntradaRelatorioAppService : IMovimentacaoEntradaRelatorioAppService
    {
        #region Métodos Públicos

        /// <summary>
        /// When consolidado is false, only movements of the user's company are read; when true,
        /// every active movement is considered, whatever its company.
        /// </summary>
        public IEnumerable<MedicamentoControladoMovimentadoDto> MedicamentosControladosComprados(
            System.DateTime dataInicial,
            System.DateTime dataFinal,
            CodigoDescricaoDto classeTerapeuticaDto,
            bool consolidado,
            int codigoFiltroData,
            IUsuarioIdentity usuarioIdentity)
        {
            // The code selects which date of the movement PorData compares against the range.
            var tipoFiltroData = TiposFiltroData.ObterPorCodigo(codigoFiltroData);
            // classeTerapeuticaDto must be non-null, because its Codigo is read directly.
            var classeTerapeutica = FluentFactory<ClasseTerapeuticaFactory>.Init().Criar(classeTerapeuticaDto.Codigo);

            // The product ids from this result bound the movement query, and the same list is
            // searched again for the medicine data of each output row.
            var resultado = _produtoServicoRepositoryRead.Find(ProdutoServicoSpecifications
                .PorClasseTerapeutica(
                    ProdutoServicoSpecifications.PorTipo(
                        ProdutoServicoSpecifications.Ativo(),
                        TipoProdutoServico.Medicamento),
                    classeTerapeutica));

            // The range runs from midnight of dataInicial to ToFinalDia of dataFinal. For example,
            // a dataInicial of 10:30 still includes movements from 00:00 that day.
            var movimentoSpecification = MovimentacaoSpecification.And(
                MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                    MovimentacaoSpecification.PorProdutoServicoReferencia(
                        MovimentacaoSpecification.PorData(
                            MovimentacaoSpecification.PorSituacaoConcluido(!consolidado
                                ? EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                                : EntitySpecification<Movimentacao>.Ativo()),
                            tipoFiltroData, dataInicial.Date, dataFinal.ToFinalDia()),
                        resultado.Select(p => p.Id).ToArray())),
                MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaEntrada>(
                    MovimentacaoSpecification.PorTipo<NotaFiscalCompra>()));

            var movimentacoes = _movimentacaoRepositoryRead.Find(movimentoSpecification);

            // Grouping on the company's reference, name and formatted CPF/CNPJ gives one entry per
            // distinct company. Each entry later pairs with the documents whose EmpresaReferencia
            // matches it.
            var empresas = movimentacoes
                .GroupBy(movimentacao => new
                {
                    movimentacao.Empresa.PessoaReferencia, movimentacao.Empresa.Nome,
                    movimentacao.Empresa.CpfCnpjFormatado
                })
                .Select(x => new
                {
                    x.Key.CpfCnpjFormatado,
                    x.Key.Nome,
                    x.Key.PessoaReferencia
                });

            // Only movements that are DocumentoFiscal produce rows. The projection keeps just the
            // header fields and items used below.
            var select = movimentacoes.OfType<DocumentoFiscal>().Select(
                x => new
                {
                    x.Numero,
                    x.Serie,
                    x.DataHoraEmissao,
                    x.Tipo,
                    x.EmpresaReferencia,
                    x.Empresa,
                    x.Itens
                });

            // Each projection wraps the previous one in a member named a, so the final mapping
            // reaches back through the chain by depth. Seven levels reach the document and
            // company, five reach the item, and three reach the stock entry. An item counts only
            // if it is not cancelled, its fiscal operation moves both stock and financials, and
            // its stock movement is an EstoqueBaseMovimentacao. Each entry in that movement's
            // Lista with quantity above zero becomes a row. For example, an item with three
            // entries, one of them zero, yields two rows. Rows whose product is not a Medicamento
            // get a null RegistroMinisterioSaude and ClasseTerapeutica 0. Non-lot entries get an
            // empty Lote.
            var result = empresas.SelectMany(empresa => select.Where(
                    movimentacao => movimentacao.EmpresaReferencia.Equals(empresa.PessoaReferencia)),
                    (empresa, movimentacao) => new
                    {
                        empresa = empresa,
                        movimentacao = movimentacao
                    })
                .Select(a => new
                {
                    a,
                    itens = a.movimentacao.Itens
                        .OfType<IItemDocumentoFiscalProduto>()
                        .Where(i => !i.Cancelado)
                        .Where(i => i.OperacaoFiscal.MovimentaEstoque)
                        .Where(i => i.OperacaoFiscal.MovimentaFinanceiro)
                        .Where(i => i.EstoqueMovimentacao.Is<EstoqueBaseMovimentacao>())
                        .ToListEmptyWhenNull()
                }).SelectMany(a => a.itens, (a, item) => new
                {
                    a,
                    item
                })
                .Select(a => new
                {
                    a,
                    estoque = a.item.EstoqueMovimentacao as EstoqueBaseMovimentacao
                }).SelectMany(a => a.estoque.Lista, (a, itemEstoque) => new
                {
                    a,
                    itemEstoque
                })
                .Where(a => a.itemEstoque.Quantidade > System.Decimal.Zero)
                .Select(a => new
                {
                    a,
                    medicamento = resultado.FirstOrDefault(m => a.itemEstoque.ProdutoServico.Equals(m.Id)) as Medicamento
                }).Select(a => new
                {
                    a,
                    estoqueLote = a.a.itemEstoque as ItemEstoqueLote
                })
                .Select(a => new MedicamentoControladoMovimentadoDto
                {
                    Numero = a.a.a.a.a.a.a.movimentacao.Numero,
                    DataVenda = a.a.a.a.a.a.a.movimentacao.DataHoraEmissao,
                    Origem = a.a.a.a.a.a.a.movimentacao.Tipo.RetornarDescricao(),
                    Serie = a.a.a.a.a.a.a.movimentacao.Serie,
                    Descricao = a.a.a.a.a.item.ProdutoServico.Descricao,
                    Codigo = a.a.a.a.a.item.ProdutoServico.CodigoInterno,
                    Quantidade = a.a.a.itemEstoque.Quantidade,
                    Lote = a.estoqueLote?.Numero ?? string.Empty,
                    RegistroMinisterioSaude = a.a.medicamento?.RegistroMinisterioSaude,
                    Empresa = a.a.a.a.a.a.a.empresa.Nome,
                    CnpjEmpresa = a.a.a.a.a.a.a.empresa.CpfCnpjFormatado,
                    ClasseTerapeutica = a.a.medicamento?.ClasseTerapeutica?.Codigo ?? 0
                });

            // The deferred LINQ chain is enumerated here and copied into a list.
            return result.ToList();
        }

        #endregion
    }
}
