/*
 * Models the disassembly stage of a production order: start and end times, collaborators, the
 * produced item and the component items. It is built by chaining the Com methods, and
 * ComOrdemProducao or ComOrdemDesmontagem attaches the owning order. Reading Itens passes that
 * order on to each item. CriarQuantidadesRetornar turns the produced item's stock quantities into
 * exit records, and ObterQuantidadesEfetivar hands them out.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
  public class Desmontagem : IItemEstoqueFisicoOrdemProducao
  {
    private Desmontagem()
    {
      this.VincularConversoes();
    }

    private OrdemProducao _ordemProducao;
    private IEnumerable<EstoqueQuantidadeOrdemProducaoSaida> _quantidadesEfetivar;
    private IEnumerable<ItemDesmontagem> _itens;
    private OrdemDesmontagem _ordemDesmontagem;
    public virtual DateTime DataHoraInicio { get; protected set; }
    public virtual DateTime DataHoraFim { get; protected set; }
    public virtual IEnumerable<ColaboradorEtapaOrdemProducao> Colaboradores { get; protected set; }

    /// <summary>
    /// Every read re-links each item to the current orders, so orders attached after ComItens still
    /// reach the items.
    /// </summary>
    public virtual IEnumerable<ItemDesmontagem> Itens
    {
      get
      {
        foreach (var item in this._itens)
        {
          item.ComOrdemProducao(this._ordemProducao);
          item.ComOrdemDesmontagem(this._ordemDesmontagem);
        }

        return this._itens;
      }

      protected set
      {
        this._itens = value;
      }
    }

    public virtual ItemDesmontagem ProdutoProduzido { get; protected set; }
    /// <summary>
    /// Both Estoque and ProdutoReferencia read through ProdutoProduzido, so ComProdutoProduzido
    /// must be called first.
    /// </summary>
    public virtual EstoqueMovimentacao Estoque => this.ProdutoProduzido.Estoque;
    public virtual ObjectId ProdutoReferencia => this.ProdutoProduzido.ProdutoReferencia;

    public static Desmontagem Criar()
    {
      return new Desmontagem();
    }

    public virtual Desmontagem ComDataHoraInicio(DateTime dataHoraInicio)
    {
      this.DataHoraInicio = dataHoraInicio;
      return this;
    }

    public virtual Desmontagem ComDataHoraFim(DateTime dataHoraFim)
    {
      this.DataHoraFim = dataHoraFim;
      return this;
    }

    public virtual Desmontagem ComColaboradores(IEnumerable<ColaboradorEtapaOrdemProducao> colaboradores)
    {
      this.Colaboradores = colaboradores;
      return this;
    }

    public virtual Desmontagem ComItens(IEnumerable<ItemDesmontagem> itens)
    {
      // Items with no stock or a zero quantity are dropped. For example, items with quantities 5
      // and 0 plus one with null stock leave only the first. Where is deferred, so the filter runs
      // again on each enumeration.
      this.Itens = itens.Where(x => x.Estoque != null && x.Estoque.Quantidade != 0);
      return this;
    }

    public virtual Desmontagem ComProdutoProduzido(ItemDesmontagem produtoProduzido)
    {
      this.ProdutoProduzido = produtoProduzido;
      return this;
    }

    public virtual void ComOrdemProducao(OrdemProducao ordemProducao)
    {
      this._ordemProducao = ordemProducao;
    }

    public virtual void ComOrdemDesmontagem(OrdemDesmontagem ordemDesmontagem)
    {
      _ordemDesmontagem = ordemDesmontagem;
    }

    /// <summary>
    /// If both orders are set, the disassembly order is assigned second and its records win. If
    /// neither is set, the field is left as it was.
    /// </summary>
    public virtual void CriarQuantidadesRetornar()
    {
      if (this._ordemProducao != null)
        this._quantidadesEfetivar = this.ProdutoProduzido.Estoque.Quantidades
                                        .Select(a => new EstoqueQuantidadeOrdemProducaoSaida(a, this._ordemProducao, default(ObjectId))).ToListEmptyWhenNull();

      if (this._ordemDesmontagem != null)
        this._quantidadesEfetivar = this.ProdutoProduzido.Estoque.Quantidades
                                        .Select(a => new EstoqueQuantidadeOrdemProducaoSaida(a, this._ordemDesmontagem)).ToListEmptyWhenNull();
    }

    /// <summary>
    /// Returns the records built by CriarQuantidadesRetornar, so that method has to run before this
    /// one.
    /// </summary>
    public virtual IEnumerable<EstoqueQuantidadeOrdemProducao> ObterQuantidadesEfetivar()
    {
      return this._quantidadesEfetivar;
    }
  }
}
