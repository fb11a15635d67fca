/*
 * Records a credit-service lookup on top of EntityBaseDto: the person reference, the user who ran
 * it, the HTML result and the structured RetornoConsulta. Every field starts non-null and every
 * setter rejects null. Because of that, ToText can dereference RetornoConsulta directly.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
  public class ConsultaServicoCreditoDto : EntityBaseDto
  {
    private string _pessoaReferencia = string.Empty;
    private string _nomeUsuario = string.Empty;
    private string _retornoConsultaHtml = string.Empty;
    /// <summary>
    /// Starts as a new RetornoConsulta rather than null, and the null-rejecting setter keeps it
    /// non-null for the object's lifetime.
    /// </summary>
    private MelriRa.Infrastructure.Crosscutting.Service.ConsultaServicoCredito.RetornoConsulta _retornoConsulta = new MelriRa.Infrastructure.Crosscutting.Service.ConsultaServicoCredito.RetornoConsulta();

    public string PessoaReferencia
    {
      get => this._pessoaReferencia;
      set => this._pessoaReferencia = value != null ? value : throw new System.ArgumentNullException(nameof (value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.ConsultaServicoCreditoDto::PessoaReferencia()' to null.");
    }

    public string NomeUsuario
    {
      get => this._nomeUsuario;
      set => this._nomeUsuario = value != null ? value : throw new System.ArgumentNullException(nameof (value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.ConsultaServicoCreditoDto::NomeUsuario()' to null.");
    }

    public string RetornoConsultaHtml
    {
      get => this._retornoConsultaHtml;
      set => this._retornoConsultaHtml = value != null ? value : throw new System.ArgumentNullException(nameof (value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Pessoas.ConsultaServicoCreditoDto::RetornoConsultaHtml()' to null.");
    }

    public MelriRa.Infrastructure.Crosscutting.Service.ConsultaServicoCredito.RetornoConsulta RetornoConsulta
    {
      get => this._retornoConsulta;
      set => this._retornoConsulta = value != null ? value : throw new System.ArgumentNullException(nameof (value), "[NullGuard] Cannot set the value of property 'MelriRa.Infrastructure.Crosscutting.Service.ConsultaServicoCredito.RetornoConsulta MelriRa.Application.Main.Dto.Cadastros.Pessoas.ConsultaServicoCreditoDto::RetornoConsulta()' to null.");
    }

    /// <summary>
    /// Builds a one-line summary from three values: the inherited DataInclusao in short date format
    /// ({0:d}, so the layout follows the current culture), the protocolo inside
    /// RetornoConsulta.status, and NomeUsuario. A null status would make this getter throw
    /// NullReferenceException.
    /// </summary>
    public override string ToText => string.Format("Data: {0:d} Protocolo: {1} Usuário: {2}", (object) this.DataInclusao, (object) this.RetornoConsulta.status.protocolo, (object) this.NomeUsuario);
  }
}
