/*
 * Base of the setting DTOs, with a virtual Titulo that starts empty and is never null. The
 * KnownType list names the nine derived types a DataContract serializer accepts where a TipoDto is
 * declared.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    [KnownType(typeof(SelecaoDto))]
    [KnownType(typeof(TextoDto))]
    [KnownType(typeof(BoleanoDto))]
    [KnownType(typeof(InteiroDto))]
    [KnownType(typeof(ComboBoxDto))]
    [KnownType(typeof(DecimalDto))]
    [KnownType(typeof(HorarioEnvioAutomaticoWhatsAppDto))]
    [KnownType(typeof(ByteDto))]
    [KnownType(typeof(SenhaDto))]
    public class TipoDto
    {
        private string titulo = string.Empty;
        public virtual string Titulo
        {
            get => titulo;
            set => titulo = value ?? throw new System.ArgumentNullException(nameof(value));
        }
    }
}
