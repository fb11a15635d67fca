/*
 * Builds the rows of a definitive book of medicine sales for one company and period. Movements are
 * read by emission date, then narrowed in memory to completed outgoing or consignment movements of
 * the company. Their product items are joined with the stored medicines, and each match whose
 * therapeutic class passes the search's check becomes one row.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class MovimentacaoRepositoryRead : RepositoryEmpresaRead<Movimentacao>, IMovimentacaoRepositoryRead
    {
        public IEnumerable<BalancoVendaMedicamentoLivroDefinitivoItemDto> ObterItensBalancoVendaMedicamentoLivroDefinitivo(PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, string idEmpresa)
        {
            // The date filter runs in the query, and DataFinal is widened with ToFinalDia so
            // movements emitted during the last day are included. The company and type filters are
            // applied later, in memory.
            var movimentacoes = Collection.AsQueryable().Where(x => x.DataHoraEmissao >= pesquisaDto.DataInicial && x.DataHoraEmissao <= pesquisaDto.DataFinal.ToFinalDia()).AsEnumerable().ToListEmptyWhenNull();

            // Every medicine in the collection is loaded, with no filter, to serve as the lookup
            // side of the join.
            var medicamentosPesquisados = GetCollection<ProdutoServico>().OfType<Medicamento>().AsQueryable().AsEnumerable().ToListEmptyWhenNull();

            // Only movements whose Situacao code is 2 count. ObjectId.Parse throws a
            // FormatException when idEmpresa is not a valid ObjectId. Items that are not
            // IItemProduto are skipped, and an item whose product reference matches no medicine
            // produces no row.
            var selecaoItensValidos = (from movimentacao in movimentacoes.Where(movimentacao => (movimentacao.Tipo == TipoMovimentacao.SaidaNfVendaConsumidor || movimentacao.Tipo == TipoMovimentacao.SaidaNfTransferencia
                                    || movimentacao.Tipo == TipoMovimentacao.SaidaNfOutraRazao || movimentacao.Tipo == TipoMovimentacao.SaidaNfVendaProdutoRural
                                    || movimentacao.Tipo == TipoMovimentacao.SaidaNfConsignado || movimentacao.Tipo == TipoMovimentacao.EntradaConsignado)
                    && movimentacao.Situacao.Codigo == 2 && movimentacao.EmpresaReferencia == MongoDB.Bson.ObjectId.Parse(idEmpresa))
                                       from item in movimentacao.Itens.OfType<IItemProduto>()
                                       select new { item, movimentacao })
                                 .Join(medicamentosPesquisados,
                                       a => a.item.ProdutoServico.ProdutoServicoReferencia,
                                       medicamento => medicamento.Id,
                                       (a, medicamento) => new { a, medicamento })
                                 .Where(a => pesquisaDto.VerificarClasseTerapeuticaValida(a.medicamento.ClasseTerapeutica.Codigo))
                                 .Select(a => new { a, a.medicamento.DenominacaoComumBrasileiraAnvisa })
                                 .Select(a => CriarItemBalancoVendaLivroDefinitivo(a))
                                 .ToListEmptyWhenNull<object>();

            var retorno = new List<BalancoVendaMedicamentoLivroDefinitivoItemDto>();
            // The projection yields anonymous objects typed as object, so their properties are
            // read through dynamic binding. A misspelt or missing property fails only at run time.
            foreach (dynamic item in selecaoItensValidos)
            {
                // NumeroLote values are joined with semicolons, so lots A1 and B2 give "A1;B2".
                retorno.Add(new BalancoVendaMedicamentoLivroDefinitivoItemDto
                {
                    CodigoDcb = item.CodigoDcb,
                    DescricaoDcb = item.DescricaoDcb,
                    NomeMedicamento = item.NomeMedicamento,
                    ApresentacaoConcentracao = item.ApresentacaoConcentracao,
                    QuantidadeVendida = item.QuantidadeVendida,
                    DataEmissaoNotaFiscal = item.DataEmissaoNotaFiscal,
                    NumeroNotaFiscal = item.NumeroNotaFiscal,
                    NumeroLote = string.Join(";", item.NumeroLote),
                    UfComprador = item.UfComprador,
                    EnderecoCompletoComprador = item.EnderecoCompletoComprador,
                    CnpjComprador = item.CnpjComprador
                });
            }
            // When nothing matches, an empty list is returned.
            return retorno;
        }
    }
}
