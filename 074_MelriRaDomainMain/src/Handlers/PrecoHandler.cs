/*
 * Event handlers that keep product prices in step with other events. When a fiscal document is
 * made effective by a purchase, transfer or complementary operation, each item's cost is
 * recomputed from its product's cost-calculation rule and saved if it changed. When a sale price
 * changes and the enablement lists branch companies, the same sale price is copied, on a
 * background task, to every company's price record for that product, subject to the company's
 * configuration. Both paths write through the same price repository.
 */
namespace MelriRa.Domain.Main.Handlers
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using MelriRa.Domain.Core.Events;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Events.CadastrosEv;
    using MelriRa.Domain.Main.Events.MovimentacoesEv;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MongoDB.Bson;
    using MelriRa.Domain.Core;

    [DoNotVirtualize]
    public class PrecoHandler :
        IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
        IDomainEventHandler<AtualizouPrecoVendaEvent>
    {
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryRead<CalculoPrecoCusto> _calculoPrecoCustoRepositoryRead;
        private readonly IPrecoRepositoryPafWrite _precoRepositoryPafWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        /// <summary>
        /// Enablement data for the running installation; its companies are checked for branches
        /// before sale prices are spread.
        /// </summary>
        private readonly Habilitacao _habilitacao;
        private readonly IPrecoRepositoryRead _precoRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        public PrecoHandler(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IRepositoryRead<CalculoPrecoCusto> calculoPrecoCustoRepositoryRead,
            IPrecoRepositoryPafWrite precoRepositoryPafWrite, IPessoaRepositoryRead pessoaRepositoryRead,
            Habilitacao habilitacao, IPrecoRepositoryRead precoRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _calculoPrecoCustoRepositoryRead = calculoPrecoCustoRepositoryRead;
            _precoRepositoryPafWrite = precoRepositoryPafWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _habilitacao = habilitacao;
            _precoRepositoryRead = precoRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        /// <summary>
        /// Recomputes purchase cost per document item. Products and cost rules are each fetched in
        /// one batch query and matched to items in memory by id.
        /// </summary>
        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            if (domainEvent.NotaFiscal.IsNull())
                return;

            // Other operation kinds, such as sales, leave cost unchanged.
            var tipoBase = domainEvent.NotaFiscal.NaturezaOperacao.TipoBaseNaturezaOperacao;
            if (tipoBase != TipoBaseNaturezaOperacao.Compra
                && tipoBase != TipoBaseNaturezaOperacao.Transferencia
                && tipoBase != TipoBaseNaturezaOperacao.Complementar)
                return;

            var itemIds = domainEvent.Entity.Itens
                .Select(x => x.ProdutoServicoEmpresaReferencia)
                .ToArray();

            var produtosServicosEmpresa = _produtoServicoEmpresaRepositoryRead.GetById(itemIds);

            // Only the cost rules referenced by the loaded products are fetched. When none exist,
            // no item can be costed, so the handler stops before looping.
            var calculosPrecoCusto = _calculoPrecoCustoRepositoryRead.GetIn(
                x => x.Id,
                produtosServicosEmpresa.Select(x => x.CalculoPrecoCustoReferencia));

            if (!calculosPrecoCusto.Any())
                return;

            // Items that do not implement IItemDocumentoFiscal are skipped, since the cost service
            // works on that interface.
            foreach (var item in domainEvent.Entity.Itens.OfType<IItemDocumentoFiscal>())
            {
                try
                {
                    var produtoServicoEmpresa = produtosServicosEmpresa.FirstOrDefault(x => x.Id.Equals(item.ProdutoServicoEmpresaReferencia));
                    var calculoPrecoCusto = calculosPrecoCusto.FirstOrDefault(x => x.Id.Equals(produtoServicoEmpresa.CalculoPrecoCustoReferencia));
                    var preco = (Preco)HelperObject.To<IProdutoServicoEmpresa>(produtoServicoEmpresa).Preco;
                    // A product without a cost rule keeps its current cost.
                    if (calculoPrecoCusto == null)
                        continue;

                    decimal novoCusto = new CalcularPrecoCustoService(calculoPrecoCusto).Calcular(item);
                    // An unchanged value is not written, so no update is issued for it.
                    if (preco.Custo.Valor == novoCusto)
                        continue;

                    // The document's user name is passed along with the new cost.
                    preco.SetarPrecoCusto(novoCusto, domainEvent.Entity.Historico.NomeUsuario);
                    _precoRepositoryPafWrite.Update(preco);
                }
                catch (Exception ex)
                {
                    // Any failure stops the loop and is rethrown with the item number, so items
                    // after it are not processed.
                    throw new Exception($"Falha ao atualizar preço de custo do item: {item.Numero}", ex);
                }
            }
        }

        /// <summary>
        /// Propagates a sale price to the other companies that carry the same product. The work
        /// runs in Task.Run and is not awaited, so the caller returns before any update happens and
        /// exceptions stay inside the task.
        /// </summary>
        public void Handle(AtualizouPrecoVendaEvent evento)
        {
            Task.Run(() =>
            {
                // Without any branch in the enablement there is nowhere to propagate to.
                if (!_habilitacao.Empresas.OfType<Filial>().Any())
                    return;

                // Finds the company-level product that owns the changed price, then reads that
                // company's configuration by its id string, or by null when no person record is
                // found.
                var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.GetByFields(
                    x => x.PrecoReferencia.Equals(evento.Preco.Id)).FirstOrDefault();

                var pessoa = _pessoaRepositoryRead.GetById(produtoServicoEmpresa.EmpresaReferencia);
                var configuracao = _configuracaoRepositoryRead.Get(
                    pessoa != null ? HelperObjectId.ToStringEmptyWhenDefault(pessoa.Id) : null);

                // ! applies before ??, so the handler returns when the setting is present and
                // false.
                if (!configuracao.Geral?.AtualizarPrecoVendaFiliais?.Valor ?? false)
                    return;

                // Every company-level record of the same base product is loaded, and the changed
                // price's own record is among them, so its sale price is set again along with the
                // others.
                var produtosServicosEmpresa = _produtoServicoEmpresaRepositoryRead.GetByFields(
                    x => x.ProdutoServicoReferencia.Equals(produtoServicoEmpresa.ProdutoServicoReferencia));

                var precosUsadosPorFilial = _precoRepositoryRead.GetIn(
                    x => x.Id, produtosServicosEmpresa.Select(p => p.PrecoReferencia));

                foreach (var preco in precosUsadosPorFilial)
                    preco.SetarPrecoVenda(evento.Preco.Venda.Valor);

                // The flag is raised only for this batch update and lowered right after it.
                _precoRepositoryPafWrite.SetarAtualizandoPrecoVendaFiliais(true);
                _precoRepositoryPafWrite.Update(precosUsadosPorFilial);
                _precoRepositoryPafWrite.SetarAtualizandoPrecoVendaFiliais(false);
            });
        }
    }
}
