/*
 * Wraps one IP string so it can be edited and validated in the view.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model;
using Otus.Infraestrutura.ViewModels;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.EnderecosServidor.ViewModels
{
  public class EnderecoIpViewModel : ViewModelDtoBase<string>
  {
    public EnderecoIpViewModel(string ip) : base(ip) { }

    [CustomValidation(typeof(EnderecoIpViewModel), "ValidarValor", ErrorMessage = "O Endereço IP informado não é válido.")]
    public string Ip
    {
      get { return GetProperty(() => Ip); }
      set { SetProperty(() => Ip, value); }
    }

    public static ValidationResult ValidarValor(object value, ValidationContext context)
    {
      string ip = value as string ?? string.Empty;

      if (ip == string.Empty || ip == "127.0.0.1")
      {
        return new ValidationResult(string.Empty);
      }
      else
      {
        return ValidationResult.Success;
      }
    }

    /// <summary>
    /// Copies the wrapped DTO string into Ip, so validation runs on the projected value.
    /// </summary>
    public override void ProjectedAsViewModel()
    {
      Ip = Dto;
    }
  }
}
