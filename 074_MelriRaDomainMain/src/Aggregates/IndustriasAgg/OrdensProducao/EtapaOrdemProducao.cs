/*
 * Represents one step of a production order, built from a technical-sheet production step whose
 * raw materials and collaborators it copies. ComOrdemProducao attaches the owning order and finds
 * the matching sheet step by FaseProducaoReferencia. Reads of Itens then re-link every item to
 * that order and refresh its raw material. The order and step together drive the duration
 * calculation and the domain events for starting and finishing. They also drive the creation of
 * sub-orders for raw materials that are themselves produced.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Core.Events;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
    using MelriRa.Domain.Main.Events.IndustriasEv;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
    using MongoDB.Bson;
    using System.Runtime.CompilerServices;

    public class EtapaOrdemProducao
    {
        #region Declarações

        /// <summary>
        /// Owning order, set only by ComOrdemProducao. While it is null, the duration is zero and
        /// items are linked to null.
        /// </summary>
        private OrdemProducao _ordemProducao;
        /// <summary>
        /// Backing store for Itens. PreencherProdutosEmpresa reads it directly, so that path skips
        /// the getter's re-linking.
        /// </summary>
        private IEnumerable<IItemEstoqueOrdemProducao> _itens;
        /// <summary>
        /// Sheet step this stage mirrors. It is set by the constructor or looked up by phase in
        /// ComOrdemProducao, and Descricao and the Obter methods dereference it.
        /// </summary>
        private EtapaProducao _etapaProducao;

        #endregion Declarações

        #region Construtores

        /// <summary>
        /// Used by the parameterless Criar. Every member stays unset until the builder methods and
        /// ComOrdemProducao fill them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private EtapaOrdemProducao()
        {
        }

        /// <summary>
        /// Copies the phase and step, and turns each raw material into a new stock item holding
        /// that material.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private EtapaOrdemProducao(EtapaProducao etapaProducao) {
            this.FaseProducaoReferencia = etapaProducao.FaseProducaoReferencia;
            this._etapaProducao = etapaProducao;
            this.Itens = etapaProducao.MateriasPrimas.Select(materiaPrima => ItemEstoqueOrdemProducao.Criar().ComMateriaPrima(materiaPrima)).ToListEmptyWhenNull();
            // Assigned as a deferred Select, so each enumeration of Colaboradores runs the
            // projection again and builds fresh collaborator objects until ComColaboradores
            // replaces it.
            this.Colaboradores = etapaProducao.Colaboradores.Select(x => ColaboradorEtapaOrdemProducao.Criar().ComPessoaReferencia(x.PessoaReferencia.ToString()).ComPessoaNome(x.PessoaNome).ComHora(x.Hora).ComMinuto(x.Minuto).ComSegundo(x.Segundo));
        }

        #endregion Construtores

        #region Propriedades

        public virtual ObjectId FaseProducaoReferencia {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }

        public virtual DateTime DataHoraInicio {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }

        public virtual DateTime DataHoraFim {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }

        public virtual IEnumerable<IItemEstoqueOrdemProducao> Itens {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The loop below mutates the items of this list in place, and the same list is
                // returned, so callers receive items that are already linked.
                var listaRetorno = this._itens.ToListEmptyWhenNull();
                
                foreach (var itemEstoqueOrdemProducao in listaRetorno)
                {
                    // Every read re-attaches the current order, so items always reflect the last
                    // ComOrdemProducao call.
                    itemEstoqueOrdemProducao.To<IItemOrdemProducao>().ComOrdemProducao(this._ordemProducao);
                    
                    // The raw material is matched again by ProdutoReferencia against the step's
                    // list. With no step or no match, null is passed.
                    itemEstoqueOrdemProducao.ToDo<ItemEstoqueOrdemProducao>(item =>
                        item.ComMateriaPrima(this._etapaProducao?.MateriasPrimas.FirstOrDefault(x =>
                            x.ProdutoReferencia.Equals(itemEstoqueOrdemProducao.ProdutoReferencia))));
                }

                return listaRetorno;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _itens = value;
            }
        }

        public virtual IEnumerable<ColaboradorEtapaOrdemProducao> Colaboradores {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Requires a resolved step.
        /// </summary>
        public virtual string Descricao => this._etapaProducao.Descricao;

        /// <summary>
        /// Recomputed on each access from the order and step currently attached.
        /// </summary>
        public virtual TimeSpan Duracao => this.TempoEtapaOrdemProducao().Tempo;

        public virtual string DuracaoPrevista => this.TempoEtapaOrdemProducao().TempoString;

        #endregion Propriedades

        #region Métodos

        /// <summary>
        /// Time is step time divided by the sheet's forecast production, times the order quantity.
        /// For example, TempoDecimal 2, PrevisaoProducao 10 and Quantidade 50 give 2 / 10 * 50 =
        /// 10. Without an order or a step, the result is zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CalculoTempo TempoEtapaOrdemProducao()
        {
            if (this._ordemProducao.IsNull() || this._etapaProducao.IsNull())
            {
                return new CalculoTempo(0);
            }

            return
                new CalculoTempo(
                    (this._etapaProducao.TempoDecimal / this._ordemProducao.FichaTecnica.PrevisaoProducao) *
                    this._ordemProducao.Quantidade);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<MateriaPrima> ObterMateriasPrimasPrevistas()
        {
            return this._etapaProducao.MateriasPrimas;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<EstoqueQuantidadeReservaProducao> ObterQuantidadesProducao(IEnumerable<ProdutoEmpresa> produtosEmpresa)
        {
            return this._etapaProducao.ObterQuantidadesProducao(produtosEmpresa);
        }
        

                        /// <summary>
                        /// Raises the event with the sheet step, not with this stage.
                        /// DataHoraInicio is left unchanged; ComDataHoraInicio sets it.
                        /// </summary>
                        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Iniciar()
        {
            DomainEvent.Raise(new IniciouEtapaProducaoEvent(this._etapaProducao));
        }

        /// <summary>
        /// Needs an attached order, because the event carries that order's company reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Concluir()
        {
            DomainEvent.Raise(new ConcluiuEtapaProducaoEvent(this, this._ordemProducao.EmpresaReferencia));
        }

        /// <summary>
        /// An unset default DateTime means the stage has not started; Concluida applies the same
        /// rule to DataHoraFim.
        /// </summary>
        public virtual bool Iniciada => this.DataHoraInicio != default(DateTime);

        public virtual bool Concluida => this.DataHoraFim != default(DateTime);

        /// <summary>
        /// Runs two passes by concrete type, so items of neither type are left untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PreencherProdutosEmpresa(IEnumerable<ProdutoEmpresa> produtos)
        {
            foreach (var itemEstoqueIncluidoOrdemProducao in this._itens.OfType<ItemEstoqueIncluidoOrdemProducao>())
            {
                itemEstoqueIncluidoOrdemProducao.PreencherProdutosEmpresa(produtos);
            }

            foreach (var itemEstoqueConvertido in this._itens.OfType<ItemEstoqueOrdemProducao>())
            {
                itemEstoqueConvertido.PreencherProdutosEmpresa(produtos);
            }
        }

        /// <summary>
        /// Reads items through the getter so each one carries its current raw material. The number
        /// generator is passed through to each raw material's order creation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<OrdemProducao> GerarOrdemProducaoMateriaPrimaProduzida(Func<ObjectId, long> obterNumeroOrdemProducao, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var insumos = new List<OrdemProducao>();

            foreach (var itemEstoqueOrdemProducao in this.Itens.OfType<ItemEstoqueOrdemProducao>())
            {
                // Product data must be filled in before CriarOrdemProducao, which runs on the same
                // raw material.
                itemEstoqueOrdemProducao.MateriaPrima.PreencherProdutosEmpresa(produtosServicosEmpresa);
                var ordemProducaoInsumo = itemEstoqueOrdemProducao.MateriaPrima.CriarOrdemProducao(obterNumeroOrdemProducao);

                // A null result means no sub-order was created for this raw material, and the item
                // gets no link.
                if (!ordemProducaoInsumo.IsNull())
                {
                    insumos.Add(ordemProducaoInsumo);
                    // Stores the sub-order id and a readable label on the item, tying the parent
                    // stage to the new order.
                    itemEstoqueOrdemProducao.ComOrdemProducaoVinculadaReferencia(ordemProducaoInsumo.Id.ToString());
                    itemEstoqueOrdemProducao.ComOrdemProducaoVinculadaDescricao(string.Format("Ordem de produção nº: {0} - Produto: {1}", ordemProducaoInsumo.Numero, itemEstoqueOrdemProducao.ProdutoDescricao));
                }
            }

            return insumos;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EtapaOrdemProducao Criar(EtapaProducao etapaProducao)
        {
            return new EtapaOrdemProducao(etapaProducao);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EtapaOrdemProducao Criar()
        {
            return new EtapaOrdemProducao();
        }

        /// <summary>
        /// The string is parsed into an ObjectId before it is stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EtapaOrdemProducao ComFaseProducaoReferencia(string faseProducaoReferencia)
        {
            this.FaseProducaoReferencia = faseProducaoReferencia.TryParseReferencia();

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EtapaOrdemProducao ComDataHoraInicio(DateTime dataHoraInicio)
        {
            this.DataHoraInicio = dataHoraInicio;

            return this;
        }

        /// <summary>
        /// Besides the end time, this re-links every stored item to the current order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EtapaOrdemProducao ComDataHoraFim(DateTime dataHoraFim)
        {
            this.DataHoraFim = dataHoraFim;
            
            foreach (var itemEstoqueProducao in this._itens.ToListEmptyWhenNull())
            {
                itemEstoqueProducao.To<IItemOrdemProducao>().ComOrdemProducao(this._ordemProducao);
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EtapaOrdemProducao ComColaboradores(IEnumerable<ColaboradorEtapaOrdemProducao> colaboradores)
        {
            this.Colaboradores = colaboradores;

            return this;
        }
        
        /// <summary>
        /// Replaces the backing items; the getter links them to the order on the next read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EtapaOrdemProducao ComItens(IEnumerable<IItemEstoqueOrdemProducao> materiasPrimas)
        {
            this.Itens = materiasPrimas;

            return this;
        }

        /// <summary>
        /// Call this after FaseProducaoReferencia is set. If no sheet step has that phase,
        /// _etapaProducao becomes null, the duration drops to zero and item raw materials become
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ComOrdemProducao(OrdemProducao ordemProducao)
        {
            this._ordemProducao = ordemProducao;
            this._etapaProducao = ordemProducao.FichaTecnica.EtapasProducao.FirstOrDefault(a => a.FaseProducaoReferencia.Equals(this.FaseProducaoReferencia));
        }

        #endregion Métodos
    }
}
