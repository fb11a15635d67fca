/*
 * Shared base for mailing view models, which ties each of them to the EmailModeloDto passed to the
 * constructor.
 */
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta
{
    public abstract class MalaDiretaBase : ViewModelDtoBase<EmailModeloDto>
    {
        protected MalaDiretaBase(EmailModeloDto dto)
            : base(dto)
        {
        }
    }
}
