/*
 * Manages the contracting parties of a ManifestoEletronicoDocumentoFiscalDto, each entered as a
 * name, a document and a document type chosen from a combobox list. The add command inserts a new
 * ContratanteDto at the top of the list and resets the inputs, and the remove command deletes the
 * given item. The list is filled from Dto.Contratantes and written back through Itens. The file
 * also defines the document-type lists and the types they hold, each pairing a caption with an
 * input mask.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.TiposDocumentos
{
    public class ContratantesViewModel : ViewModelDtoBase<ManifestoEletronicoDocumentoFiscalDto>
    {
        public ContratantesViewModel(ManifestoEletronicoDocumentoFiscalDto dto)
            : base(dto)
        {
            // Created once here, and ProjectedAsViewModel appends to this list rather than
            // replacing it.
            Contratantes = new Lista<ContratanteDto>();
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new DelegateCommand<ContratanteDto>(Remover, PodeRemover);
        }

        private bool PodeRemover(ContratanteDto arg)
        {
            return HelperObject.IsNotNull(arg);
        }

        private void Remover(ContratanteDto obj)
        {
            Contratantes.Remover(obj);
        }

        private bool PodeAdicionar()
        {
            // This gate keeps the add command disabled while the name or the document is null or
            // empty, although whitespace-only text still passes.
            return !string.IsNullOrEmpty(ContratanteNome) && !string.IsNullOrEmpty(ContratanteDocumento);
        }

        private void Adicionar()
        {
            // Inserting at index 0 puts the newest contractor first. For the IdEstrangeiro type
            // the document is kept as typed, and for other types it goes through
            // HelperString.ApenasNumeros. Null inputs become empty strings before either step.
            Contratantes.Inserir(new ContratanteDto
            {
                Nome = HelperString.ToStringEmptyWhenNull(ContratanteNome),
                Documento = HelperObject.Is<IdEstrangeiro>(ContratanteTipoDocumento.ItemSelecionado) ? HelperString.ToStringEmptyWhenNull(ContratanteDocumento) : HelperString.ApenasNumeros(HelperString.ToStringEmptyWhenNull(ContratanteDocumento)),
                IsEstrangeiro = HelperObject.Is<IdEstrangeiro>(ContratanteTipoDocumento.ItemSelecionado)
            }, 0);
            ContratanteNome = string.Empty;
            ContratanteDocumento = string.Empty;
            // Resets the type to the first entry, CPF, and flips FocoNoNome so that the property
            // changes on every add.
            ContratanteTipoDocumento.PosicionarNoPrimeiro();
            FocoNoNome = !FocoNoNome;
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Contratante' é obrigatório.")]
        public string ContratanteNome
        {
            get { return GetProperty(() => ContratanteNome); }
            set { SetProperty(() => ContratanteNome, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Documento' é obrigatório.")]
        public string ContratanteDocumento
        {
            get { return GetProperty(() => ContratanteDocumento); }
            set { SetProperty(() => ContratanteDocumento, value); }
        }


        /// <summary>
        /// Holds CPF, CNPJ and foreign ID and starts on the first. As a plain auto-property,
        /// replacing it raises no change notification.
        /// </summary>
        public TiposDocumentoContratanteCombobox ContratanteTipoDocumento { get; set; } = new TiposDocumentoContratanteCombobox();

        public Lista<ContratanteDto> Contratantes
        {
            get { return GetProperty(() => Contratantes); }
            set { SetProperty(() => Contratantes, value); }
        }

        public bool FocoNoNome
        {
            get { return GetProperty(() => FocoNoNome); }
            set { SetProperty(() => FocoNoNome, value); }
        }


        public override void ProjectedAsViewModel()
        {
            // Appends the DTO's contractors to the list created in the constructor.
            Contratantes.Adicionar(Dto.Contratantes);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var manifesto = (dto as ManifestoEletronicoDocumentoFiscalDto);
            manifesto.Contratantes = Contratantes.Itens;
            base.AtualizarDto(ref manifesto);
        }

        #region --[Commands]
        public ICommand AdicionarCommand { get; set; }
        public ICommand<ContratanteDto> RemoverCommand { get; set; }
        #endregion

        /// <summary>
        /// Always reports valid and overrides whatever the base class computes, so the Required
        /// rules on the entry fields do not make this view model invalid.
        /// </summary>
        public override bool Valid => true;

    }

    /// <summary>
    /// Offers only CPF and CNPJ, without the foreign ID option, and starts on CPF.
    /// </summary>
    public class TiposDocumentoDestinatarioCombobox : Lista<TipoDocumentoContratente>
    {
        public TiposDocumentoDestinatarioCombobox()
        {
            Adicionar(new Cpf());
            Adicionar(new Cnpj());
            PosicionarNoPrimeiro();
        }
    }
    /// <summary>
    /// The order matters, because PosicionarNoPrimeiro selects CPF and the reset in Adicionar
    /// relies on that.
    /// </summary>
    public class TiposDocumentoContratanteCombobox : Lista<TipoDocumentoContratente>
    {
        public TiposDocumentoContratanteCombobox()
        {
            Adicionar(new Cpf());
            Adicionar(new Cnpj());
            Adicionar(new IdEstrangeiro());
            PosicionarNoPrimeiro();
        }
    }

    /// <summary>
    /// Uses an 11-digit mask grouped as 3.3.3-2.
    /// </summary>
    public class Cpf : TipoDocumentoContratente
    {
        public Cpf()
            : base("CPF", "000.000.000-00")
        {
        }
    }
    /// <summary>
    /// An empty mask leaves foreign IDs free-form. Adicionar checks for this type to skip
    /// ApenasNumeros and to set IsEstrangeiro.
    /// </summary>
    public class IdEstrangeiro : TipoDocumentoContratente
    {
        public IdEstrangeiro()
            : base("ID Estrangeiro", string.Empty)
        {
        }
    }
    /// <summary>
    /// Base for document types, holding a caption shown in the list and an input mask, both with
    /// change notification through BindableBase.
    /// </summary>
    public abstract class TipoDocumentoContratente : BindableBase
    {
        protected TipoDocumentoContratente(string descricao, string mascara)
        {
            Descricao = descricao;
            Mascara = mascara;
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string Mascara
        {
            get { return GetProperty(() => Mascara); }
            set { SetProperty(() => Mascara, value); }
        }
    }
}
