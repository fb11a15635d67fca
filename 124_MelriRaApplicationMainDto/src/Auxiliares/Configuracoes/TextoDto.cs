/*
 * Setting type holding a text Valor that starts empty and rejects null. KnownType registers
 * TextoDtoNull for serialization.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    [KnownType(typeof(TextoDtoNull))]
    public class TextoDto : TipoDto
    {
        private string valor = string.Empty;
        public virtual string Valor
        {
            get => valor;
            set => valor = value ?? throw new System.ArgumentNullException(nameof(value));
        }
    }
}
