/*
 * Builds Fortes Fiscal Ipr records from production orders, each with Ics records listing the items
 * of its completed stages. A caller sets the parameters and a loader delegate through the fluent
 * methods, then calls Build. Build invokes the delegate once with those parameters and maps every
 * returned order. Both must be set first, since Build calls the delegate and reads
 * Parametros.FortesFiscal directly.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ItensProduzidos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Industrias
{
    public class OrdensProducaoBuilder
    {
        /// <summary>
        /// Lazily created shared instance; because parameters and delegate are stored on it, values
        /// set by one caller stay in place for the next until overwritten.
        /// </summary>
        private static OrdensProducaoBuilder Instance = null;
        public static OrdensProducaoBuilder GetInstance() => Instance ?? (Instance = new OrdensProducaoBuilder());

        public virtual Func<ParametrosArquivoContabilidade, IEnumerable<OrdemProducao>> ActionObterOrdensProducao { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        public virtual OrdensProducaoBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual OrdensProducaoBuilder ComActionObterOrdensProducao(Func<ParametrosArquivoContabilidade, IEnumerable<OrdemProducao>> actionObterOrdensProducao)
        {
            ActionObterOrdensProducao = actionObterOrdensProducao;
            return this;
        }

        public virtual IEnumerable<Ipr> Build()
        {
            List<Ipr> iprs = new List<Ipr>();

            foreach (var ordemProducao in ActionObterOrdensProducao(Parametros))
            {
                // Order number serves as both internal control code and production order; product
                // and insumo references use Id.Increment.
                Ipr ipr = Ipr
                    .Criar()
                    .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                    .ComCodigoControleInterno(ordemProducao.Numero)
                    .ComOrdemProducao(ordemProducao.Numero)
                    .ComDataInicial(ordemProducao.ObterDataInicio())
                    .ComDataFinal(ordemProducao.ObterDataFim())
                    .ComProduto(ordemProducao.ProdutoProduzido.Id.Increment)
                    .ComUnidadeMedida(ordemProducao.UnidadeMedida)
                    .ComQuantidade(ordemProducao.ObterQuantidadeProduzida() > 0 ? ordemProducao.ObterQuantidadeProduzida() : ordemProducao.Quantidade);

                var listaIcs = new List<Ics>();

                // Only stages marked Concluida contribute items, each dated with its stage's
                // DataHoraFim.
                foreach (var etapa in ordemProducao.Etapas.Where(x => x.Concluida))
                {
                    listaIcs.AddRange(etapa.Itens.Select(item =>
                    {
                        var ics = Ics
                            .Criar()
                            .ComData(etapa.DataHoraFim)
                            .ComProdutoInsumo(item.To<IItemOrdemProducao>().ProdutoEmpresa.Id.Increment)
                            .ComUnidadeMedida(item.UnidadeMedida)
                            .ComQuantidade(item.Quantidade);

                        item.ToDo<ItemEstoqueOrdemProducao>(itemOrdemProducao =>
                            ics = ics.ComProdutoSubstituido(itemOrdemProducao.SubstituidoProdutoEmpresa?.Id.Increment ?? 0));

                        return ics;
                    }));
                }

                // An order without completed stages still yields an Ipr, with an empty Ics list.
                iprs.Add(ipr.ComIcs(listaIcs));
            }

            return iprs.ToListEmptyWhenNull();
        }
    }
}
