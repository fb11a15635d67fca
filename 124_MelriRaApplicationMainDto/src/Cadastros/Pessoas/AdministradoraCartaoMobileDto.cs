/*
 * Carries a card administrator's Id, Nome and Redes, and every property rejects null in both
 * directions. Setting null throws ArgumentNullException. Reading a property whose backing field is
 * still null throws InvalidOperationException, and the fields start null. So a new instance must
 * have Id, Nome and Redes all assigned before any getter runs, for example by a serializer or
 * mapper that fills each property first.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
  public class AdministradoraCartaoMobileDto
  {
    private string _id;
    private string _nome;
    /// <summary>
    /// Holds the exact reference given to the setter, with no copy, so later changes to that
    /// collection show through Redes.
    /// </summary>
    private IEnumerable<RedeDto> _redes;

    public string Id
    {
      get => this._id ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.AdministradoraCartaoMobileDto::Id()' is null.");
      set => this._id = value != null ? value : throw new System.ArgumentNullException(nameof (value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.AdministradoraCartaoMobileDto::Id()' to null.");
    }

    public string Nome
    {
      get => this._nome ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.AdministradoraCartaoMobileDto::Nome()' is null.");
      set => this._nome = value != null ? value : throw new System.ArgumentNullException(nameof (value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.AdministradoraCartaoMobileDto::Nome()' to null.");
    }

    public IEnumerable<RedeDto> Redes
    {
      get => this._redes ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.Pessoas.RedeDto> MelriRa.Application.Main.Dto.Cadastros.Pessoas.AdministradoraCartaoMobileDto::Redes()' is null.");
      set => this._redes = value != null ? value : throw new System.ArgumentNullException(nameof (value), "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.Pessoas.RedeDto> MelriRa.Application.Main.Dto.Cadastros.Pessoas.AdministradoraCartaoMobileDto::Redes()' to null.");
    }
  }
}
