/*
 * Builds a restaurant tab report for one company over a date and time range, optionally narrowed
 * by tab number, waiter, menu and whether a PedirMenu number is filled in. Filters are chained
 * into one specification that drives the repository query; the menu filter then runs in memory on
 * the loaded items. Waiters and occurrence records are loaded in two batched lookups keyed on the
 * surviving items and joined back per item. Each item becomes a detail row, and the rows that are
 * not cancelled are also grouped into summary lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class RestauranteAppService : IRestauranteAppService
    {
        #region Métodos implementados da Interface IRestauranteAppService

        /// <summary>
        /// A zero or negative numeroMesaConta, a blank waiter or menu reference, and a false
        /// mostrarSomentePedirMenu each leave their filter out, so the report then covers every
        /// item of the company in the period.
        /// </summary>
        public async Task<ItemMesaContaRelatorioDto> ObterMesasPorPeriodo(DateTime dataInicial, 
            DateTime dataFinal, 
            string garcomReferencia, 
            long numeroMesaConta, 
            string cardapioReferencia, 
            string idEmpresa, 
            bool mostrarSomentePedirMenu)
        {
            // Company and period filters are always present; each optional filter below wraps the
            // current spec, so all chosen conditions apply together.
            var spec = ItemMesaContaSpecification.PorDataHora(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), dataInicial, dataFinal);

            if (numeroMesaConta > 0)
            {
                spec = ItemMesaContaSpecification.PorNumeroMesaConta(spec, numeroMesaConta);
            }

            if (!string.IsNullOrWhiteSpace(garcomReferencia))
            {
                // The waiter reference arrives as a string and passes through TryParseReferencia
                // before it reaches the specification.
                spec = ItemMesaContaSpecification.PorGarcomReferencia(spec, garcomReferencia.TryParseReferencia());
            }

            if (mostrarSomentePedirMenu)
            {
                spec = ItemMesaContaSpecification.PorNumeroMesaContaPedirMenuPreenchido(spec);
            }

            // Only this query uses the specification; the menu restriction is applied afterwards
            // on the loaded items.
            IEnumerable<ItemMesaConta> itensMesaConta = await _itemMesaContaRepositoryRead.FindAsync(spec);

            if (!string.IsNullOrWhiteSpace(cardapioReferencia))
            {
                var specCardapio = EntityEmpresaSpecification<Domain.Main.Aggregates.CadastrosAgg.Cardapios.Cardapio>.PorId(cardapioReferencia);
                // Find can return several menus, so SelectMany flattens every menu item's product
                // reference and Distinct drops repeats; if no menu matches, the set is empty and
                // every item is filtered out below.
                var cardapio = _cardapioRepositoryRead.Find(specCardapio);
                var produtosEmpresa = cardapio.SelectMany(x => x.ItensCardapio.Select(i => i.ProdutoEmpresaReferencia)).Distinct();

                // An item is kept only when its product reference appears among the selected
                // menu's products.
                itensMesaConta = itensMesaConta
                    .Where(i => i.ProdutoServicoEmpresaReferencia.In(produtosEmpresa.ToArray()))
                    .ToListEmptyWhenNull();
            }

            // Items without a waiter reference are left out of the lookup, and all waiters are
            // read in one call instead of one per item.
            var garcons = _pessoaRepositoryRead.GetIn(x => x.Id, itensMesaConta.Where(x => !x.GarcomReferencia.IsDefaultOrEmpty()).Select(x => x.GarcomReferencia).Distinct());
            // Occurrences for all loaded items are fetched at once and matched to their item by
            // reference inside the projection.
            var itensMesaContaOcorrencia = _itemMesaContaOcorrenciaRepositoryRead.GetIn(x => x.ItemMesaContaReferencia, itensMesaConta.Select(x => x.Id).Distinct());

            var itensRelatorio = itensMesaConta.Select(item =>
            {
                // The fallback text covers both an item with no waiter and a waiter reference with
                // no matching person.
                var nomeGarcom = garcons.FirstOrDefault(x => x.Id.Equals(item.GarcomReferencia))?.Nome ?? "Garçom não informado";

                // Observations are joined with each followed by "; ", so ["sem sal", "bem
                // passado"] becomes "sem sal; bem passado; "; an empty list gives "".
                return new ItensMesaContaRelatorioDto
                {
                    NumeroMesaConta = item.NumeroMesaConta,
                    NumeroMesaContaPedirMenu = item.NumeroMesaContaPedirMenu,
                    TituloAutoAtendimento = item.TituloAutoAtendimento.ToStringEmptyWhenNull(),
                    DataHora = item.DataHora,
                    Descricao = item.Descricao.ToStringEmptyWhenNull(),
                    Codigo = item.Codigo.ToStringEmptyWhenNull(),
                    Unidade = item.Unidade.ToStringEmptyWhenNull(),
                    ValorUnitario = item.ValorUnitario,
                    Quantidade = item.Quantidade,
                    Cancelado = item.Cancelado,
                    Situacao = HelperEnum.RetornarDescricao(item.Situacao),
                    Garcom = nomeGarcom,
                    NumeroMesa = item.NumeroMesa,
                    PessoaCpf = item.PessoaCpf.ToStringEmptyWhenNull(),
                    PessoaNome = item.PessoaNome.ToStringEmptyWhenNull(),
                    PessoaCelular = item.PessoaCelular.ToStringEmptyWhenNull(),
                    DataHoraFechamento = item.DataHoraFechamento,
                    CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = item.CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta,
                    UsuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = item.UsuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta.ToStringEmptyWhenNull(),
                    DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = item.DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta,
                    ValorComissao = item.ValorComissao,
                    TotalAdicionais = item.TotalAdicionais,
                    Observacoes = item.Observacoes.Aggregate("", (current, observacao) => current + $"{observacao}; "),
                    Total = item.Total,
                    Ocorrencias = itensMesaContaOcorrencia.Where(x => x.ItemMesaContaReferencia.Equals(item.Id)).Select(y => new ItemMesaContaOcorrenciaDto
                    {
                        DescricaoTipoOcorrencia = HelperEnum.RetornarDescricao(y.TipoOcorrencia).ToStringEmptyWhenNull(),
                        DataHora = y.DataHora,
                        NomeUsuario = y.NomeUsuario.ToStringEmptyWhenNull(),
                        MesaDestino = y.MesaDestino,
                        MesaOrigem = y.MesaOrigem
                    })
                };
            }).ToListEmptyWhenNull();

            // Cancelled rows are excluded from the summary; rows sharing both code and description
            // form one line, and Quantidade and Total are added up across them, so two rows of 2
            // and 3 units give 5.
            var itensAgrupados = itensRelatorio.Where(x => !x.Cancelado)
                .GroupBy(m => new { m.Codigo, m.Descricao })
                .Select(arg => new ItensAgrupadosMesaContaDto
                {
                    Descricao = arg.Key.Descricao,
                    Quantidade = arg.Sum(x => x.Quantidade),
                    Codigo = arg.Key.Codigo,
                    ValorUnitario = arg.Sum(x => x.ValorUnitario),
                    Total = arg.Sum(x => x.Total)
                });

            // Itens is already materialized; ItensAgrupados is turned into a list here so the
            // grouping runs once.
            return new ItemMesaContaRelatorioDto
            {
                Itens = itensRelatorio,
                ItensAgrupados = itensAgrupados.ToListEmptyWhenNull()
            };
        }

        #endregion
    }
}
