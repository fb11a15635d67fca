/*
 * Reads and replaces the retained ICMS ST balance of a product-company record.
 * ObterSaldoIcmsStRetido adds up the amounts of the open balance records.
 * DefinirSaldoIcmsStRetidoManual cancels those open records and adds one manual record sized to
 * the current stock. Both methods use the same open-record filter, so after a manual definition
 * the next read returns only the manual amounts.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.SaldosIcmsStRetido;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class ProdutoServicoAppService : IProdutoServicoAppService,
        IAdicionarEmpresaAppService<ProdutoServicoEmpresaDto>,
        IAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>,
        IReferenciaEmpresaAppService<ProdutoServicoEmpresaDto>,
        IReferenciaAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>
    {
        public Task<SaldoIcmsStRetidoDto> ObterSaldoIcmsStRetido(string produtoEmpresaReferencia)
        {
            // The repository read and the sums run on a thread-pool task started by Task.Run.
            return Task.Run(() =>
            {
                // A record counts as open when it matches the parsed reference, is not cancelled
                // and has a remaining balance above zero.
                var saldoIcmsStRetidos = _saldoIcmsStRetidoRepositoryRead.GetByFields
                    (
                        y => y.ProdutoEmpresaReferencia.Equals(HelperObjectId.TryParseReferencia(produtoEmpresaReferencia)),
                        x => x.Cancelado == false,
                        y => y.SaldoRestante > 0
                    );

                // Each amount is the sum over the open records. For example, two records with
                // ValorRetidoCompraSaldo 10 and 5 give ValorStCompra 15. The reference is returned
                // exactly as it was received.
                return new SaldoIcmsStRetidoDto()
                {
                    ProdutoEmpresaReferencia = produtoEmpresaReferencia,
                    ValorStCompra = saldoIcmsStRetidos.Sum(x => x.ValorRetidoCompraSaldo),
                    BaseCalculoStCompra = saldoIcmsStRetidos.Sum(x => x.BaseCalculoRetidoCompraSaldo),
                    ValorIcms = saldoIcmsStRetidos.Sum(x => x.ValorIcmsSaldo),
                };
            });
        }

        public async Task DefinirSaldoIcmsStRetidoManual(SaldoIcmsStRetidoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The product-company's stock quantity is used below as both the purchase quantity and
            // the remaining balance.
            var produtoEmpresa = _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id, HelperObjectId.TryParseReferencia(dto.ProdutoEmpresaReferencia)) as ProdutoEmpresa;

            // The record is stamped with local time and wrapped as manual under the user's name.
            // For example, a stock of 40 gives a manual balance covering 40 units.
            var saldoIcmsStRetidoManual = SaldoIcmsStRetidoManual.Criar(
                MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.SaldosIcmsStRetido.SaldoIcmsStRetido.Criar()
                .ComProdutoEmpresaReferencia(produtoEmpresa.Id)
                .ComBaseCalculoStCompra(dto.BaseCalculoStCompra)
                .ComValorStCompra(dto.ValorStCompra)
                .ComDataMovimentacao(DateTime.Now)
                .ComQuantidadeCompra(produtoEmpresa.Estoque.Quantidade)
                .ComValorIcms(dto.ValorIcms)
                .ComSaldoRestante(produtoEmpresa.Estoque.Quantidade), usuarioIdentity.NomeUsuario);

            // The mutable list lets the manual record be appended. With no open records, the list
            // holds only the manual one.
            var saldoIcmsStRetidos = HelperIEnumerable.ToListEmptyWhenNull(_saldoIcmsStRetidoRepositoryRead.GetByFields(
                    y => y.ProdutoEmpresaReferencia.Equals(produtoEmpresa.Id), x => x.Cancelado == false,
                    y => y.SaldoRestante > 0));
            foreach (var saldo in saldoIcmsStRetidos)
            {
                // Cancelling and zeroing each old record drops it out of the open filter.
                saldo.Cancelar().ZerarSaldoIcmsStRetido();
            }
            saldoIcmsStRetidos.Add(saldoIcmsStRetidoManual);

            // The cancelled records and the new manual record are written together in a single
            // UpdateAsync call.
            await _saldoIcmsStRetidoRepositoryWrite.UpdateAsync(saldoIcmsStRetidos);
        }
    }
}
