/*
 * Carries Id, Nome and Codigo with strict null rules. Each setter throws ArgumentNullException on
 * null. Each getter throws InvalidOperationException while its field is still null. Because the
 * fields have no initial values, a freshly constructed instance fails on any read until all three
 * properties have been assigned.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
  public class FrentistaMobileDto
  {
    /// <summary>
    /// These fields are left null on construction, and the getters turn that state into an
    /// exception instead of returning null.
    /// </summary>
    private string _id;
    private string _nome;
    private string _codigo;

    public string Id
    {
      get => this._id ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.FrentistaMobileDto::Id()' is null.");
      set => this._id = value != null ? value : throw new System.ArgumentNullException(nameof (value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.FrentistaMobileDto::Id()' to null.");
    }

    public string Nome
    {
      get => this._nome ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.FrentistaMobileDto::Nome()' is null.");
      set => this._nome = value != null ? value : throw new System.ArgumentNullException(nameof (value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.FrentistaMobileDto::Nome()' to null.");
    }

    public string Codigo
    {
      get => this._codigo ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.FrentistaMobileDto::Codigo()' is null.");
      set => this._codigo = value != null ? value : throw new System.ArgumentNullException(nameof (value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.FrentistaMobileDto::Codigo()' to null.");
    }
  }
}
