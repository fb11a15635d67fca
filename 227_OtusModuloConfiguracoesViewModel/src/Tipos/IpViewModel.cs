/*
 * An IP setting treated exactly as a text setting; it adds nothing to TextoViewModel beyond its
 * own type.
 */
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class IpViewModel : TextoViewModel
    {
        public IpViewModel(TextoDto dto)
            : base(dto)
        {
        }
    }
}
