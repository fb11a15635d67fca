/*
 * Turns purchase invoices into the item rows of a medicine acquisition balance report for one
 * company and period. It loads the period's movements and all medicines, then filters and joins
 * them in memory. Items are projected into untyped rows and grouped by medicine and invoice
 * number, so each pair yields one row.
 */
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Driver;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class MovimentacaoRepositoryRead : RepositoryEmpresaRead<Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao>, IMovimentacaoRepositoryRead
    {
        public IEnumerable<BalancoAquisicaoMedicamentoLivroDefinitivoItemDto> ObterItensBalancoAquisicaoMedicamentoLivroDefinitivo(PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, string idEmpresa)
        {
            // Only the emission-date range is applied in the database query. The invoice type,
            // status and company filters run later in memory, over everything this query returns.
            var movimentacoes = Collection.AsQueryable().Where(x => x.DataHoraEmissao >= pesquisaDto.DataInicial && x.DataHoraEmissao <= pesquisaDto.DataFinal.ToFinalDia()).AsEnumerable().ToListEmptyWhenNull();
            // Every medicine document is read without a filter, so the join below has the whole
            // catalogue to match against.
            var medicamentos = GetCollection<ProdutoServico>().OfType<Medicamento>().AsQueryable().AsEnumerable().ToListEmptyWhenNull();
            // ObjectId.Parse runs once per invoice and throws if idEmpresa is not a valid ObjectId
            // string. The join is an inner join, so items whose product reference matches no
            // medicine are dropped. Only invoices whose status code is 2 are kept.
            var itensMedicamentos = (from movimentacao in movimentacoes.OfType<NotaFiscalCompra>().Where(movimentacao => movimentacao.Situacao.Codigo == 2 && movimentacao.EmpresaReferencia == ObjectId.Parse(idEmpresa))
                                     from item in movimentacao.Itens
                                     join medicamento in medicamentos on item.ProdutoServico.ProdutoServicoReferencia equals medicamento.Id
                                     where pesquisaDto.VerificarClasseTerapeuticaValida(medicamento.ClasseTerapeutica.Codigo)
                                     let dcb = medicamento.DenominacaoComumBrasileiraAnvisa
                                     select (dynamic)new
                                     {
                                         // Only the DCB is null-guarded. A medicine without one
                                         // gives null code and description, while the other
                                         // navigated properties are read without checks.
                                         IdMedicamento = medicamento.Id,
                                         CodigoDcb = dcb?.Codigo,
                                         DescricaoDcb = dcb?.Descricao,
                                         NomeMedicamento = medicamento.Descricao.RemoverCaracteresNaoImprimiveis(),
                                         ApresentacaoConcentracao = string.Format("{0} {1}", medicamento.QuantidadeUnidadeFarmacotecnica, medicamento.UnidadeFarmacotecnica.Descricao).ToStringEmptyWhenNull(),
                                         EmpresaFornecedora = movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                                         CnpjEmpresaFornecedora = movimentacao.Pessoa.CpfCnpj,
                                         NumeroNotaFiscal = movimentacao.Numero,
                                         QuantidadeAdquirida = item.Quantidade
                                     }).ToListEmptyWhenNull();
            // For example, one invoice with two lines of the same medicine becomes a single row.
            // Every field except the invoice number is read from the group's first element.
            return itensMedicamentos.GroupBy(item =>
            {
                dynamic dynamicItem = item;
                // An anonymous type gives value equality over both members, which lets it work as
                // a composite grouping key.
                return new
                {
                    dynamicItem.IdMedicamento,
                    dynamicItem.NumeroNotaFiscal
                };
            }).Select(itemBalanco => new BalancoAquisicaoMedicamentoLivroDefinitivoItemDto
            {
                CodigoDcb = itemBalanco.FirstOrDefault().CodigoDcb,
                DescricaoDcb = itemBalanco.FirstOrDefault().DescricaoDcb,
                NomeMedicamento = itemBalanco.FirstOrDefault().NomeMedicamento,
                ApresentacaoConcentracao = itemBalanco.FirstOrDefault().ApresentacaoConcentracao,
                EmpresaFornecedora = itemBalanco.FirstOrDefault().EmpresaFornecedora,
                CnpjEmpresaFornecedora = itemBalanco.FirstOrDefault().CnpjEmpresaFornecedora,
                NumeroNotaFiscal = itemBalanco.Key.NumeroNotaFiscal,
                QuantidadeAdquirida = itemBalanco.FirstOrDefault().QuantidadeAdquirida
            }).ToListEmptyWhenNull();
        }
    }
}
