/*
 * Holds one UF value; Criar gives an empty instance, and ComUf stores the UF and returns a copy
 * made by Build.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
  public class Percurso
  {
    #region Construtores
    
    Percurso()
    {
    }

    Percurso(string uf)
    {
      this.Uf = uf;
    }

    #endregion
    #region Propriedades

    public virtual string Uf { get; protected set; }
    
    #endregion

    #region Metodos

    protected virtual Percurso Build()
    {
      return new Percurso(
        this.Uf
      );
    }

    #endregion

    #region Metodos Staticos
    
    public static Percurso Criar() { return new Percurso(); }
    
    #endregion
    
    #region Metodos

    /// <summary>
    /// Both this instance and the returned copy end up with the new UF, but they are distinct
    /// objects.
    /// </summary>
    public virtual Percurso ComUf(string uf) 
    { 
      this.Uf = uf;
      return this.Build();
    }

    #endregion
  }
}
