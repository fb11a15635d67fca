namespace MelriRa.Application.Main.Dto.Auxiliares.Etiquetas
{
  #if NETCOREAPP || NETFRAMEWORK || NETSTANDARD
  #endif


  public class PaginaDtoNull : PaginaDto
  {
    public override int Colunas { get { return 0;} }
    public override decimal Largura { get {return 0M;} }
    public override decimal Altura { get {return 0M; } }
    public override decimal MargemEsquerda { get { return 0M; } }
    public override decimal MargemDireita { get { return 0M; } }
    public override decimal MargemSuperior { get { return 0M; } }
    public override decimal MargemInferior { get { return 0M; } }

  }
}
