/*
 * Adds a selectable UF to the basic document view model. The UF picked from a list selection is
 * stored in Uf, mirrored as UfSigla, and copied back to Documento.Uf on update.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes
{
    public class DocumentoUFViewModel : DocumentoBaseViewModel
    {
        public DocumentoUFViewModel(Documento dto) : base(dto)
        {

        }

        /// <summary>
        /// A new parameter is built on every read; its callback assigns the chosen UF to Uf.
        /// </summary>
        public virtual SelecaoCommandParameter<UFDto> UfCommandParameter => new SelecaoCommandParameter<UFDto>(
            "UFListaView", uf => { Uf = uf; }, true);

        public virtual string UfSigla
        {
            get { return GetProperty(() => UfSigla); }
            set { SetProperty(() => UfSigla, value); }
        }

        public UFDto Uf
        {
            get { return GetProperty(() => Uf); }
            // Setting Uf also refreshes UfSigla through the callback given to SetProperty, which
            // keeps the displayed sigla in step with the selection.
            protected set { SetProperty(() => Uf, value, () => { UfSigla = Uf.Sigla; }); }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            Uf = Dto.Uf;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var documento = dto as Documento;
            if (documento == null)
            {
                return;
            }
            documento.Uf = Uf;
            base.AtualizarDto(ref documento);
        }
    }
}
