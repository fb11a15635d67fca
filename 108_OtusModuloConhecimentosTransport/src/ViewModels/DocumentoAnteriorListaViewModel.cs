/*
 * List of previous documents that limits Numero: Valido is true only while Numero is below 3, and
 * Pendencies adds a message once Numero passes 2. For example, Numero 3 makes Valido false and
 * appends "Somente dois documentos anteriores são permitidos." to the base pendencies. Valido here
 * ignores any validity the base would report.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.PessoaViewModel;
using System.Collections.Generic;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class DocumentoAnteriorListaViewModel : ListaDetalheManutencaoBase<DocumentoAnteriorDto, DocumentoAnteriorFichaViewModel>
    {
        public DocumentoAnteriorListaViewModel(IEnumerable<DocumentoAnteriorDto> dtos)
            : base(dtos)
        {

        }

        public override bool Valido
        {
            get { return Numero < 3; }
        }

        public override string[] Pendencies
        {
            get
            {
                // A null base list becomes empty so the extra message can still be added.
                var erros = base.Pendencies.ToListEmptyWhenNull();

                if (Numero > 2)
                {
                    erros.Add("Somente dois documentos anteriores são permitidos.");
                }

                return erros.ToArray();
            }
        }
    }
}
