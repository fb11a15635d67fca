using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque
{
  #if NETCOREAPP || NETFRAMEWORK || NETSTANDARD
  using System.Runtime.Serialization;
  #endif
  
  [KnownType(typeof(ConferenciaEstoqueDtoNull))]
  public class ConferenciaEstoqueDto : EntityDto
  {
    private string _descricao = string.Empty;
    public virtual string Descricao
    {
      get { return _descricao; }
      set { _descricao = value; }
    }

    private string _usuarioReferencia = string.Empty;
    public virtual string UsuarioReferencia
    {
      get { return _usuarioReferencia; }
      set { _usuarioReferencia = value; }
    }
    
    private string _usuario = string.Empty;
    public virtual string Usuario
    {
      get { return _usuario; }
      set { _usuario = value; }
    }

    public virtual System.DateTime DataConferencia { get; set; }

    private IEnumerable<ItemConferenciaEstoqueDto> _itens = new List<ItemConferenciaEstoqueDto>();
    public virtual IEnumerable<ItemConferenciaEstoqueDto> Itens
    {
      get { return _itens; }
      set { _itens = value; }
    }

    public override string ToText
    {
      get { return string.Format("Data da conferência: {0:dd/MM/yyyy HH:mm} Usuário: {1}", DataConferencia, Usuario); }
    }
    private string _empresaReferencia = string.Empty;
    public virtual string EmpresaReferencia
    {
      get { return _empresaReferencia; }
      set { _empresaReferencia = value; }
    }
 }

  public class ConferenciaEstoqueDtoNull : ConferenciaEstoqueDto
  {
    private string _descricao = string.Empty;
    public override string Descricao
    {
      get { return _descricao; }
    }

    private string _usuarioReferencia = string.Empty;
    public override string UsuarioReferencia
    {
      get { return _usuarioReferencia; }
    }
    
    private string _usuario = string.Empty;
    public override string Usuario
    {
      get { return _usuario; }
    }

    private string _empresaReferencia = string.Empty;
    public override string EmpresaReferencia
    {
      get { return _empresaReferencia; }
    }

    public override System.DateTime DataConferencia { get { return default(System.DateTime); } }

    public override IEnumerable<ItemConferenciaEstoqueDto> Itens
    {
      get { return new List<ItemConferenciaEstoqueDto>(); }
    }
  }
}
