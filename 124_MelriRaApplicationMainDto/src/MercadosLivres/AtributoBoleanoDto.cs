/*
 * Boolean attribute whose ValueName is Valor as text, "True" or "False".
 */
namespace MelriRa.Application.Main.Dto.MercadosLivres
{
    public class AtributoBoleanoDto : AtributoDto
    {
        public bool Valor { get; set; }
        public override string ValueName => Valor.ToString();
    }
}
