using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque
{
  #if NETCOREAPP || NETFRAMEWORK || NETSTANDARD
  using System.Runtime.Serialization;
  #endif
  
  [KnownType(typeof(ItemConferenciaEstoqueDtoNull))]
  public class ItemConferenciaEstoqueDto
  {
    private string _produtoServicoEmpresaReferencia = string.Empty;
    public virtual string ProdutoServicoEmpresaReferencia
    {
      get { return _produtoServicoEmpresaReferencia; }
      set { _produtoServicoEmpresaReferencia = value; }
    }

    private string _codigo = string.Empty;
    public virtual string Codigo
    {
      get { return _codigo; }
      set { _codigo = value; }
    }

    private string _descricao = string.Empty;
    public virtual string Descricao
    {
      get { return _descricao; }
      set { _descricao = value; }
    }

    public virtual decimal Custo { get; set; }

    public  virtual decimal CustoTotal
    {
      get { return Custo * EstoqueSistema.Quantidade; }
    }

    private EstoqueDto _estoqueSistema = new EstoqueDtoNull();
    public  virtual EstoqueDto EstoqueSistema
    {
      get { return _estoqueSistema; }
      set { _estoqueSistema = value; }
    }

    private EstoqueDto _estoqueInformado = new EstoqueDtoNull();
    public virtual EstoqueDto EstoqueInformado
    {
      get { return _estoqueInformado; }
      set { _estoqueInformado = value; }
    }

    private EstoqueDto _estoqueSobra = new EstoqueDtoNull();
    public virtual EstoqueDto EstoqueSobra
    {
      get { return _estoqueSobra; }
      set { _estoqueSobra = value; }
    }

    private EstoqueDto _estoqueFalta = new EstoqueDtoNull();
    public virtual EstoqueDto EstoqueFalta
    {
      get { return _estoqueFalta; }
      set { _estoqueFalta = value; }
    }

    public virtual decimal DiferencaQuantidadeEstoqueInformadoMenosEstoqueSistema { get { return EstoqueInformado.Quantidade - EstoqueSistema.Quantidade; } }

    public string ToText
    {
      get { return HelperString.RemoveDiacritics(string.Join(" ", Descricao, Codigo)).ToLower(); }
    }
  }

  public class ItemConferenciaEstoqueDtoNull : ItemConferenciaEstoqueDto
  {
    private string _produtoServicoEmpresaReferencia = string.Empty;
    public override string ProdutoServicoEmpresaReferencia
    {
      get { return _produtoServicoEmpresaReferencia; }
    }

    private string _codigo = string.Empty;
    public override string Codigo
    {
      get { return _codigo; }
    }

    private string _descricao = string.Empty;
    public override string Descricao
    {
      get { return _descricao; }
    }

    public override decimal Custo { get { return 0; } }

    public override decimal CustoTotal { get { return 0; } }

    public override EstoqueDto EstoqueSistema
    {
      get { return new EstoqueDtoNull(); }
    }

    public override EstoqueDto EstoqueInformado
    {
      get { return new EstoqueDtoNull(); }
    }

    public override EstoqueDto EstoqueSobra
    {
      get { return new EstoqueDtoNull(); }
    }

    public override EstoqueDto EstoqueFalta
    {
      get { return new EstoqueDtoNull(); }
    }

    public override decimal DiferencaQuantidadeEstoqueInformadoMenosEstoqueSistema { get { return 0; } }


  }
}
