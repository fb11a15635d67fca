/*
 * Holds one product's e-commerce synchronization settings and turns them into the ObjectJsonOrder
 * payloads sent for catalog data, stock quantities and prices, using a ProdutoEmpresaEcommerce
 * record looked up by reference. Settings are set through the fluent Com methods. Each one writes
 * the value onto the current instance and returns a fresh copy built from the stored settings. The
 * linked product record and the quantity-sync history are kept apart from those settings.
 * PreencherProdutoEmpresaEcommerce must run on the final instance before ObterEcommerce or
 * ObterObjetoPrecoEcommerce, and Atualizar carries the history over from a stored instance.
 * Whether any history exists decides the product payload's Atualizar_quantidade flag.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Ecommerces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Ecommerces
{
    /// <summary>
    /// Both constructors are private, so instances come only from Criar and from Build; callers
    /// start with Criar and chain the Com methods.
    /// </summary>
    public class ProdutoSincronizacaoEcommerce
    {
        /// <summary>
        /// Product record that the price properties and the Obter methods read from. Only
        /// PreencherProdutoEmpresaEcommerce sets it, and Build does not pass it on, so each copy
        /// returned by a Com method starts with it null.
        /// </summary>
        private ProdutoEmpresaEcommerce _produtoEmpresaEcommerce;

        /// <summary>
        /// Leaves every setting at its default; used by Criar.
        /// </summary>
        private ProdutoSincronizacaoEcommerce()
            : base()
        {
        }

        /// <summary>
        /// Receives every stored setting except HistoricosSincronizacaoQuantidade, so an instance
        /// made here has a null history until Atualizar or AtualizarDataSincronizacao sets one.
        /// </summary>
        private ProdutoSincronizacaoEcommerce(
            ObjectId produtoempresareferencia, 
            string produtoEmpresaDescricao, 
            string fichatecnica, 
            string descricao, 
            string especificacoes, 
            decimal quantidademaxima, 
            decimal quantidademinima, 
            decimal quantidade, 
            bool emDestaque,
            ObjectId tabelaPrecoReferencia,
            string nomeArquivo,
            bool freteGratis,
            int peso,
            int altura,
            int largura,
            int comprimento,
            int diasReposicao,
            IEnumerable<GradeEcommerce> grades,
            bool exportarCsv)        
            : base()
        {
            ProdutoEmpresaReferencia = produtoempresareferencia;
            ProdutoEmpresaDescricao = produtoEmpresaDescricao;
            FichaTecnica = fichatecnica;
            Descricao = descricao;
            Especificacoes = especificacoes;
            QuantidadeMaxima = quantidademaxima;
            QuantidadeMinima = quantidademinima;
            Quantidade = quantidade;
            EmDestaque = emDestaque;
            TabelaPrecoReferencia = tabelaPrecoReferencia;
            NomeArquivo = nomeArquivo;
            FreteGratis = freteGratis;
            Peso = peso;
            Altura = altura;
            Largura = largura;
            Comprimento = comprimento;
            DiasReposicao = diasReposicao;
            Grades = grades;
            ExportarCsv = exportarCsv;
        }

        public virtual ObjectId ProdutoEmpresaReferencia { get; protected set; }
        public virtual string ProdutoEmpresaDescricao { get; protected set; }
        public virtual string FichaTecnica { get; protected set; }
        public virtual string Descricao { get; protected set; }
        public virtual string Especificacoes { get; protected set; }
        public virtual decimal QuantidadeMaxima { get; protected set; }
        public virtual decimal QuantidadeMinima { get; protected set; }
        public virtual decimal Quantidade { get; protected set; }
        public virtual bool EmDestaque { get; protected set; }
        public virtual string NomeArquivo { get; protected set; }

        /// <summary>
        /// Record of quantity synchronizations. While it has no entries, the product payload is
        /// flagged for a quantity update and AtualizarDataSincronizacao adds the first entry.
        /// </summary>
        public virtual IEnumerable<HistoricoSincronizacaoQuantidade> HistoricosSincronizacaoQuantidade { get; protected set; }
        /// <summary>
        /// Chooses which price table the promotional price and the table description are read from;
        /// ComTabelaPrecoReferencia parses it from text.
        /// </summary>
        public virtual ObjectId TabelaPrecoReferencia { get; protected set; }

        /// <summary>
        /// Computed on each read, not stored; it is zero until a product record has been linked.
        /// </summary>
        public virtual decimal PrecoPromocional
        {
            get
            {
                if (_produtoEmpresaEcommerce == null)
                {
                    return decimal.Zero;
                }
                // Selects the table named by TabelaPrecoReferencia on the product's price and
                // takes its PrecoVendaVigente, so a different table reference gives a different
                // promotional price for the same product.
                var precoPromocional = _produtoEmpresaEcommerce.Preco.SetarTabelaPreco(this.TabelaPrecoReferencia).PrecoVendaVigente;
                return precoPromocional;
            }
        }
        /// <summary>
        /// Empty text while no product record is linked; otherwise the description of the table
        /// chosen by TabelaPrecoReferencia, with a null description turned into empty text.
        /// </summary>
        public virtual string TabelaPrecoDescricao
        {
            get
            {
                if (_produtoEmpresaEcommerce == null)
                {
                    return string.Empty;
                }
                var tabelaPreco = _produtoEmpresaEcommerce.Preco.SetarTabelaPreco(this.TabelaPrecoReferencia).ObterTabelaPreco() ?? string.Empty;
                return tabelaPreco;
            }
        }
        /// <summary>
        /// Read straight from Preco.Venda without selecting a price table, so TabelaPrecoReferencia
        /// has no effect on it; zero when no product record is linked.
        /// </summary>
        public virtual decimal PrecoOriginal
        {
            get
            {
                if (_produtoEmpresaEcommerce == null)
                {
                    return decimal.Zero;
                }
                var precoOriginal = _produtoEmpresaEcommerce.Preco.Venda.Valor;
                return precoOriginal;
            }
        }

        /// <summary>
        /// Promotion description of the product's price; empty when no record is linked or when
        /// ObterPromocao gives null.
        /// </summary>
        public virtual string PromocaoDescricao
        {
            get
            {
                if (_produtoEmpresaEcommerce == null)
                {
                    return string.Empty;
                }
                var descricaoPromocaoPreco = _produtoEmpresaEcommerce.Preco.ObterPromocao() ?? string.Empty;
                return descricaoPromocaoPreco;
            }
        }

        public virtual bool FreteGratis { get; protected set; }

        public virtual int Peso { get; protected set; }
        public virtual int Largura { get; protected set; }
        public virtual int Altura { get; protected set; }
        public virtual int Comprimento { get; protected set; }
        public virtual int DiasReposicao { get; protected set; }
        public virtual IEnumerable<GradeEcommerce> Grades { get; protected set; }
        public virtual bool ExportarCsv { get; protected set; }

        /// <summary>
        /// Starting point for building settings: the result has no product record, no history and
        /// default values until the Com methods fill them.
        /// </summary>
        public static ProdutoSincronizacaoEcommerce Criar()
        {
            return new ProdutoSincronizacaoEcommerce();
        }

        /// <summary>
        /// Copies every stored setting into a new instance through the full constructor. The linked
        /// product record and the history are not among the arguments, so the copy has neither.
        /// </summary>
        protected virtual ProdutoSincronizacaoEcommerce Build()
        {
            return new ProdutoSincronizacaoEcommerce(
                this.ProdutoEmpresaReferencia,
                this.ProdutoEmpresaDescricao,
                this.FichaTecnica,
                this.Descricao,
                this.Especificacoes,
                this.QuantidadeMaxima,
                this.QuantidadeMinima,
                this.Quantidade,
                this.EmDestaque,
                this.TabelaPrecoReferencia,
                this.NomeArquivo,
                this.FreteGratis,
                this.Peso,
                this.Altura,
                this.Largura,
                this.Comprimento,
                this.DiasReposicao,
                this.Grades,
                this.ExportarCsv);
        }

        /// <summary>
        /// Every Com method follows this pattern: it assigns the value to this instance, then
        /// returns a new copy from Build. Both the receiver and the returned object therefore carry
        /// the value, and values set earlier in the same chain are kept because Build copies them.
        /// </summary>
        public virtual ProdutoSincronizacaoEcommerce ComProdutoEmpresaReferencia(string produtoempresareferencia)
        {
            // The reference arrives as text and HelperObjectId.TryParseReferencia turns it into an
            // ObjectId; PreencherProdutoEmpresaEcommerce later matches product records against
            // this value.
            this.ProdutoEmpresaReferencia = HelperObjectId.TryParseReferencia(produtoempresareferencia);
            return (ProdutoSincronizacaoEcommerce) this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComProdutoEmpresaDescricao(string produtoEmpresaDescricao)
        {
            this.ProdutoEmpresaDescricao = produtoEmpresaDescricao;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComFichaTecnica(string fichatecnica)
        {
            this.FichaTecnica = fichatecnica;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComEspecificacoes(string especificacoes)
        {
            this.Especificacoes = especificacoes;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComQuantidadeMaxima(decimal quantidademaxima)
        {
            this.QuantidadeMaxima = quantidademaxima;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComQuantidadeMinima(decimal quantidademinima)
        {
            this.QuantidadeMinima = quantidademinima;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComQuantidade(decimal quantidade)
        {
            this.Quantidade = quantidade;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComEmDestaque(bool emDestaque)
        {
            this.EmDestaque = emDestaque;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        /// <summary>
        /// Parsed the same way as the product reference; PrecoPromocional and TabelaPrecoDescricao
        /// use the result to select the price table.
        /// </summary>
        public virtual ProdutoSincronizacaoEcommerce ComTabelaPrecoReferencia(string tabelaPrecoReferencia)
        {
            this.TabelaPrecoReferencia = HelperObjectId.TryParseReferencia(tabelaPrecoReferencia);
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComNomeArquivo(string nomearquivo)
        {
            this.NomeArquivo = nomearquivo;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComFreteGratis(bool freteGratis)
        {
            this.FreteGratis = freteGratis;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComPeso(int peso)
        {
            this.Peso = peso;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComLargura(int largura)
        {
            this.Largura = largura;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComAltura(int altura)
        {
            this.Altura = altura;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComComprimento(int comprimento)
        {
            this.Comprimento = comprimento;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComDiasReposicao(int diasReposicao)
        {
            this.DiasReposicao = diasReposicao;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        /// <summary>
        /// The grade entries are stored as given and later appended after the product in the list
        /// from ObterEcommerce.
        /// </summary>
        public virtual ProdutoSincronizacaoEcommerce ComGrade(IEnumerable<GradeEcommerce> grades)
        {
            this.Grades = grades;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        public virtual ProdutoSincronizacaoEcommerce ComExportarCsv(bool exportarCsv)
        {
            this.ExportarCsv = exportarCsv;
            return (ProdutoSincronizacaoEcommerce)this.Build();
        }

        /// <summary>
        /// Builds the full catalog payload for the product. PreencherProdutoEmpresaEcommerce must
        /// have found a record first, because Validar and the lookups below run on it directly.
        /// </summary>
        public virtual IEnumerable<ObjectJsonOrder> ObterEcommerce()
        {
            this._produtoEmpresaEcommerce.Validar();

            var unidadeMedidaEcommerce = this._produtoEmpresaEcommerce.Produto.UnidadeMedida.ObterUnidadeMedidaEcommerce();
            var marcaEcommerce = this._produtoEmpresaEcommerce.Produto.Marca.ObterMarcaEcommerce();
            var departamentoEcommerceGrupo = this._produtoEmpresaEcommerce.Grupo.ObterDepartamentoEcommerce();
            // The subgroup department receives the group department's id_sistema, which places it
            // under the group; this is why the group is resolved first.
            var departamentoEcommerceSubgrupo = this._produtoEmpresaEcommerce.SubGrupo.ObterDepartamentoEcommerce(departamentoEcommerceGrupo.id_sistema);
           
            // Starts from the record's own product payload and overlays this instance's settings
            // and both prices. The brand, unit and department ids come from the objects resolved
            // above, and the subgroup's id, not the group's, becomes the product department.
            // Atualizar_quantidade is true only while no synchronization history exists.
            var produtoEcommerce = this._produtoEmpresaEcommerce.ObterProdutoEcommerce()
                                        .ComPrecoPromocional(this.PrecoPromocional)
                                        .ComPrecoOriginal(this.PrecoOriginal)
                                        .ComFichaTecnica(this.FichaTecnica)
                                        .ComDescricao(this.Descricao)
                                        .ComEspecificacao(this.Especificacoes)
                                        .ComQuantidade(this.Quantidade)
                                        .ComQuantidadeMaxima(this.QuantidadeMaxima)
                                        .ComQuantidadeMinima(this.QuantidadeMinima)
                                        .ComEmDestaque(this.EmDestaque)
                                        .ComIdMarca(marcaEcommerce.id_sistema)
                                        .ComIdUnidadeMedida(unidadeMedidaEcommerce.id_sistema)
                                        .ComIdDepartamento(departamentoEcommerceSubgrupo.id_sistema)
                                        .ComAtualizar_quantidade(this.SemHistoricoSincronizacaoQuantidade())
                                        .ComNomeDados(this.NomeArquivo)
                                        .ComFreteGratis(this.FreteGratis)
                                        .ComPeso(this.Peso)
                                        .ComAltura(this.Altura)
                                        .ComLargura(this.Largura)
                                        .ComComprimento(this.Comprimento)
                                        .ComDiasReposicao(this.DiasReposicao)
                                        .ComExportarCsv(this.ExportarCsv);

            // Unit, brand, group and subgroup come before the product, so every entry whose
            // id_sistema the product refers to appears ahead of it in the list.
            var listaEcommerce = new List<ObjectJsonOrder>() { 
                unidadeMedidaEcommerce, 
                marcaEcommerce, 
                departamentoEcommerceGrupo,
                departamentoEcommerceSubgrupo, 
                produtoEcommerce };

            // Grade entries follow the five fixed entries, after the product.
            listaEcommerce.AddRange(this.Grades.ToListEmptyWhenNull());

            return listaEcommerce;
        }

        /// <summary>
        /// Builds the stock-quantity payload, choosing its shape by the exact type of the record's
        /// Estoque. It returns an empty list when no product record is linked or when Estoque is
        /// none of the four handled types.
        /// </summary>
        public virtual IEnumerable<ObjectJsonOrder> ObterObjetoQuantidadeEcommerce()
        {
            var listaEcommerce = new List<ObjectJsonOrder>();

            if (this._produtoEmpresaEcommerce != null && HelperObject.IsExactlyObject<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoqueGrade>(this._produtoEmpresaEcommerce.Estoque))
            {
                // One EnvioQuantidadeGrade is sent per grid item. The item's column id becomes
                // id_sistema and the product record's id names the product. A single active line
                // carries the line id, the line description and the item's own quantity, which is
                // not limited by Quantidade. OfType skips entries in Itens that are not
                // ItemEstoqueGrade.
                foreach (MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.ItemEstoqueGrade itemEstoque in this._produtoEmpresaEcommerce.Estoque.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoqueGrade>().Itens.OfType<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.ItemEstoqueGrade>())
                {
                    try
                    {
                        listaEcommerce.Add(EnvioQuantidadeGrade.Criar()
                                                  .Comid(null)
                                                  .Comid_sistema(itemEstoque.Coluna.Id.ToString())
                                                  .Comid_sistema_produto(this._produtoEmpresaEcommerce.Id.ToString())
                                                  .Comlinhas(
                                                    new List<GradeLinhaEcommerce>()
                                                    {
                                                        GradeLinhaEcommerce.Criar()
                                                        .ComQuantidade(itemEstoque.Quantidade)
                                                        .ComGradeLinhaReferencia(itemEstoque.Linha.Id.ToString())
                                                        .ComDescricao(itemEstoque.Linha.Descricao)
                                                        .ComAtivo(true)
                                                    }));
                    }
                    catch (Exception)
                    {
                        // An exception while building any one item discards the items already
                        // added and returns an empty list, so grid stock is sent whole or not at
                        // all.
                        return new List<ObjectJsonOrder>();
                    }
                }
            }
            else if (this._produtoEmpresaEcommerce != null && HelperObject.IsExactlyObject<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Estoque>(this._produtoEmpresaEcommerce.Estoque))
            {
                // Plain, lot and serial stock each send one EnvioQuantidade for the product,
                // carrying the smaller of Quantidade and the stock's QuantidadeSaldo. For example,
                // Quantidade 10 with a saldo of 7 sends 7, while Quantidade 5 with a saldo of 7
                // sends 5.
                listaEcommerce.Add(EnvioQuantidade.Criar()
                                                  .Comid_sistema(this._produtoEmpresaEcommerce.Id.ToString())
                                                  .Comquantidade(this.Quantidade <= this._produtoEmpresaEcommerce.Estoque.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Estoque>().QuantidadeSaldo ? this.Quantidade : this._produtoEmpresaEcommerce.Estoque.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Estoque>().QuantidadeSaldo));
            }
            else if (this._produtoEmpresaEcommerce != null && HelperObject.IsExactlyObject<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoqueLote>(this._produtoEmpresaEcommerce.Estoque))
            {
                // Same cap as for plain stock, reading QuantidadeSaldo from the lot stock.
                listaEcommerce.Add(EnvioQuantidade.Criar()
                                                  .Comid_sistema(this._produtoEmpresaEcommerce.Id.ToString())
                                                  .Comquantidade(this.Quantidade <= this._produtoEmpresaEcommerce.Estoque.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoqueLote>().QuantidadeSaldo ? this.Quantidade : this._produtoEmpresaEcommerce.Estoque.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoqueLote>().QuantidadeSaldo));
            }
            else if (this._produtoEmpresaEcommerce != null && HelperObject.IsExactlyObject<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoqueSerial>(this._produtoEmpresaEcommerce.Estoque))
            {
                // Same cap again, reading QuantidadeSaldo from the serial stock.
                listaEcommerce.Add(EnvioQuantidade.Criar()
                                                  .Comid_sistema(this._produtoEmpresaEcommerce.Id.ToString())
                                                  .Comquantidade(this.Quantidade <= this._produtoEmpresaEcommerce.Estoque.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoqueSerial>().QuantidadeSaldo ? this.Quantidade : this._produtoEmpresaEcommerce.Estoque.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoqueSerial>().QuantidadeSaldo));
            }

            return listaEcommerce;
        }

        /// <summary>
        /// Price-only payload with the same two prices that ObterEcommerce puts on the product. It
        /// needs a linked product record, since reading Id from a null record throws
        /// NullReferenceException.
        /// </summary>
        public virtual IEnumerable<ObjectJsonOrder> ObterObjetoPrecoEcommerce()
        {
            return new List<ObjectJsonOrder>() { 
                EnvioPreco.Criar()
                          .Comid_sistema(_produtoEmpresaEcommerce.Id.ToString())
                          .Compreco_original(PrecoOriginal)
                          .Compreco_promocional(PrecoPromocional)
            };            
        }

        /// <summary>
        /// True when the history is null or empty, or when its latest entry by
        /// DataHoraSincronizacao is null; any stored entry makes it false.
        /// </summary>
        private bool SemHistoricoSincronizacaoQuantidade()
            => HelperObject.IsNull(this.HistoricosSincronizacaoQuantidade.ToListEmptyWhenNull().OrderByDescending(x => x.DataHoraSincronizacao).FirstOrDefault());

        /// <summary>
        /// Records only the first synchronization. If the history already has an entry, the method
        /// returns without change; otherwise it stores one entry with the given date and the
        /// current Quantidade. For example, calls on two different dates leave a single entry
        /// holding the first date.
        /// </summary>
        public virtual void AtualizarDataSincronizacao(DateTime dataSincronizacao)
        {
            if (!SemHistoricoSincronizacaoQuantidade())
            {
                return;
            }

            List<HistoricoSincronizacaoQuantidade> historicosSincronizacaoQuantidade = this.HistoricosSincronizacaoQuantidade.ToListEmptyWhenNull();

            historicosSincronizacaoQuantidade.Add(new HistoricoSincronizacaoQuantidade(dataSincronizacao, this.Quantidade));

            // The list is assigned back to the property, so a history that was null becomes a
            // one-entry list.
            HistoricosSincronizacaoQuantidade = historicosSincronizacaoQuantidade;            
        }

        /// <summary>
        /// Copies the stored instance's history onto this one and returns this; all other settings
        /// of this instance stay as they are. Build does not carry history, so calling this on a
        /// freshly built instance before AtualizarDataSincronizacao or ObterEcommerce keeps an
        /// already synchronized product from being treated as new.
        /// </summary>
        public virtual ProdutoSincronizacaoEcommerce Atualizar(ProdutoSincronizacaoEcommerce produtoSincronizacaoEcommerceBase)
        {
            this.HistoricosSincronizacaoQuantidade = produtoSincronizacaoEcommerceBase.HistoricosSincronizacaoQuantidade;
            return this;
        }

        /// <summary>
        /// Links the record whose Id equals ProdutoEmpresaReferencia, and the first match wins
        /// among duplicates. With no match the field becomes null: the prices read as zero and
        /// ObterObjetoQuantidadeEcommerce returns an empty list. A null sequence makes
        /// FirstOrDefault throw ArgumentNullException.
        /// </summary>
        public virtual void PreencherProdutoEmpresaEcommerce(IEnumerable<ProdutoEmpresaEcommerce> produtos)
        {
            _produtoEmpresaEcommerce = produtos.FirstOrDefault(a => a.Id.Equals(ProdutoEmpresaReferencia));
        }
    }
}
