/*
 * Builds the quote movements that the base service saves, and totals costs for a quote's items.
 * Morfar projects the DTO and then picks a path. A new or unnumbered DTO gets its number from the
 * sequence named by the user's configuration (Saida.SequenciaMovimentacaoDav). Any other DTO loads
 * the stored movement by id and updates it with the projection. ObterCustos reads the items' cost
 * fields through the product repository and scales them by each item's quantity.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class OrcamentoAppService : DocumentoAuxiliarVendaAppServiceBase, IOrcamentoAppService
    {
        /// <summary>
        /// Kept here as well as passed to the base, because ObterCustos reads cost data through it
        /// directly.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepository;

        public OrcamentoAppService(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepository,
                IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite)
            : base(produtoServicoEmpresaRepositoryRead, movimentacaoRepositoryRead, movimentacaoRepositoryWrite, sequenciaMovimentacaoRepositoryWrite, registroPafEcfRepositoryWrite)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _configuracaoRepository = configuracaoRepository;
        }

        protected override Movimentacao Morfar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepository.Get(usuarioIdentity);
            var movimentacao = OrcamentoProjection.MorfarOrcamento(dto, usuarioIdentity.NomeUsuario);

            // A DTO whose Numero is 0 takes this path even when it has an id, so it gets a fresh
            // number and the stored record is never loaded.
            if (dto.IsTransient() || dto.Numero == 0)
            {
                movimentacao.SetarNumero(
                    SequenciaMovimentacaoRepositoryWrite.Proximo(
                        ObjectId.Parse(configuracao.Saida.SequenciaMovimentacaoDav.Referencia)));
                return movimentacao;
            }

            // Update path: the stored movement is found by the parsed id. ObjectId.Parse throws if
            // dto.Id is not a valid ObjectId string.
            var contruirMovimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));
            return contruirMovimentacao.Atualizar(movimentacao, usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// Keys are item references and values are quantities. Example: one item with cost 10 and
        /// quantity 3 gives ValorCusto 30.
        /// </summary>
        public CustosDto ObterCustos(IEnumerable<KeyValuePair<string, decimal>> itens)
        {
            // Lazy query, run only when AggregateInSync enumerates it.
            var itensLista = itens.Select(a => a.Key.TryParseReferencia());

            var itensProdutoServico = _produtoServicoEmpresaRepositoryRead.AggregateInSync(itensLista).ToList();
            var listaCustosDto = new List<CustosDto>();

            foreach (var item in itensProdutoServico)
            {
                var custosDto = new CustosDto();
                // Matches the item to its pair by comparing Id.ToString() with the key. If no key
                // matches, the default pair gives a quantity of 0. With duplicate keys, only the
                // first pair's quantity counts.
                var quantidade = itens.FirstOrDefault(a => a.Key == item.Id.ToString()).Value;

                custosDto.ValorCusto = item.ValorCusto * quantidade;
                // When To<ProdutoEmpresa>() returns null, the average cost and the last purchase
                // price count as zero for this item.
                custosDto.ValorCustoMedio = (item.To<ProdutoEmpresa>()?.ValorCustoMedio ?? decimal.Zero) * quantidade;
                custosDto.ValorPrecoUltimaCompra = (item.To<ProdutoEmpresa>()?.PrecoUltimaCompra ?? decimal.Zero) * quantidade;
                listaCustosDto.Add(custosDto);
            }

            // Totals across all items. With no matching items, all three sums are zero.
            return new CustosDto()
            {
                ValorCusto = listaCustosDto.Sum(a => a.ValorCusto),
                ValorCustoMedio = listaCustosDto.Sum(a => a.ValorCustoMedio),
                ValorPrecoUltimaCompra = listaCustosDto.Sum(a => a.ValorPrecoUltimaCompra)
            };
        }
    }
}
