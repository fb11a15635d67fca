/*
 * Turns production orders into accounting records of type 7600, each carrying nested 7620
 * component records, and appends them to the file held by ArquivoDominioBuilder's shared instance.
 * A caller first passes the orders through ComOrdensProducao, which sorts them by Numero and
 * returns a new builder holding that sequence. CriarRegistros7600 then walks that sequence,
 * building one 7600 per order.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
    using Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using Aggregates.IndustriasAgg.OrdensProducao;
    using Aggregates.CadastrosAgg.ProdutosServicos;
    using Aggregates.CadastrosAgg.ProdutosServicos.Precos;
    using Aggregates.CadastrosAgg.ProdutosServicos.Estoques;

    public class Registro7600Builder
   {
       public virtual IEnumerable<OrdemProducao> OrdensProducao { get; protected set; }

       private Registro7600Builder()
       {
       }

       /// <summary>
       /// Used only by Build, so the returned builder carries the orders already set, with no other
       /// state.
       /// </summary>
       private Registro7600Builder(IEnumerable<OrdemProducao> ordensproducao)
       {
           this.OrdensProducao = ordensproducao;
       }

       public static Registro7600Builder Criar()
       {
           return new Registro7600Builder(); 
       }

       protected virtual Registro7600Builder Build()
       {
           return new Registro7600Builder(this.OrdensProducao);
       }

       /// <summary>
       /// Sorting is deferred: OrderBy runs only when CriarRegistros7600 enumerates the orders, so
       /// the records are appended in ascending Numero order.
       /// </summary>
       public virtual Registro7600Builder ComOrdensProducao(IEnumerable<OrdemProducao> ordensproducao)
        {
            this.OrdensProducao = ordensproducao.OrderBy(x => x.Numero);

            return this.Build();
        }

        /// <summary>
        /// Requires a builder returned by ComOrdensProducao, because Criar leaves OrdensProducao
        /// null and a foreach over null throws. Every call appends again to the same shared file,
        /// so calling it twice duplicates records.
        /// </summary>
        public virtual void CriarRegistros7600()
        {
            ArquivoDominioSistemas arquivo = (ArquivoDominioSistemas)ArquivoDominioBuilder.GetInstance().GetArquivo();

            foreach(var item in this.OrdensProducao){
                 arquivo.AdicionarRegistro7600(this.CriarRegistro7600(item));
            }
        }

        private Registro7600 CriarRegistro7600(OrdemProducao ordempRodução)
        {
            return Registro7600.Criar()
                                    .ComNumeroOrdemProducao(ordempRodução.Numero)
                                    .ComProdutoProduzido((string)ordempRodução.ProdutoProduzido.Produto.Descricao)
                                    .ComData(ordempRodução.ObterDataFim())
                                    .ComQuantidade(ordempRodução.Quantidade)
                                    .ComConclusao("T")
                                    .ComQuantidade(ordempRodução.ObterQuantidadeProduzida())
                                    .ComValorUnitario((Decimal)((ProdutoServicoEmpresa)ordempRodução.ProdutoProduzido).Preco.PrecoVendaVigente)
                                    .ComRegistro7620(this.CriarRegistro7620(ordempRodução));
        }

        /// <summary>
        /// Flattens the items of every stage, keeping only those with a non-null Estoque whose
        /// Quantidade is above zero. For example, items with stock 5, 0 and null yield one 7620,
        /// dated at its stage's DataHoraFim. The result is lazy and is evaluated whenever it is
        /// enumerated.
        /// </summary>
        private IEnumerable<Registro7620> CriarRegistro7620(OrdemProducao ordempRodução)
        {
            return ordempRodução.Etapas.SelectMany(etapaProducao => etapaProducao.Itens.Where(x => x.Estoque != null && x.Estoque.Quantidade > 0)
                                                        .Select(materiaPrima => Registro7620.Criar()
                                                                                        .ComCodigoProdutoComponente((string) materiaPrima.CodigoInterno)
                                                                                        .ComQuantidadeProdutoComponente(materiaPrima.Estoque.Quantidade)
                                                                                        .ComValorUnitarioProdutoComponente(materiaPrima.ValorUnitario)
                                                                                        .ComDataSaidaProdutoComponente(etapaProducao.DataHoraFim)));
        }

    }
}
