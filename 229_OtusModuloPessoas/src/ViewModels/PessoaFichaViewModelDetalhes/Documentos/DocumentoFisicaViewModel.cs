/*
 * Manages the document list of a natural person in the person record form. It gives the base
 * document view model the person's document list, the DTO documents, the authorizations and six
 * document types that are always offered. It then listens to the person and to the person-type
 * selection. When a type's selection changes, it re-checks the documents that depend on that type
 * and re-raises Valido. AtualizarDto copies the chosen documents into the person DTO's Fisica
 * section before handing on to the base. Valido and Pendencies both apply the required-document
 * rules for the selected person types.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.ComponentModel;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos
{
    public class DocumentoFisicaViewModel : DocumentoViewModel
    {
        #region Protected Members

        protected PessoaViewModel PessoaViewModel;
        protected TipoFisicaViewModel TipoFisicaViewModel;

        #endregion

        #region Constructor

        /// <summary>
        /// Besides the shared document collections, the base receives the duplicate-document
        /// authorization factory and instances of RG, CNH, CTPS, NIT, CNS and RM as the document
        /// types offered regardless of person type.
        /// </summary>
        public DocumentoFisicaViewModel(PessoaViewModel pessoaViewModel, TipoFisicaViewModel tipoFisicaViewModel, Func<AutorizacaoDto> permitirDocumentoDuplicado) : base(pessoaViewModel.ListaDocumento, pessoaViewModel.Dto.Documentos, permitirDocumentoDuplicado, pessoaViewModel.Dto.Autorizacoes, new RG(), new CNH(), new CTPS(), new NIT(), new CNS(), new RM())
        {
            PessoaViewModel = pessoaViewModel;
            // Both subscriptions are removed in Dispose. Without that, the person and type view
            // models would keep this instance reachable and keep calling it.
            PessoaViewModel.PropertyChanged += OnPropertyChanged;

            TipoFisicaViewModel = tipoFisicaViewModel;
            TipoFisicaViewModel.PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Every property change from either source raises Valido, even one that is not a selection
        /// change, so the validity binding is refreshed on any edit.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            AdicionarDocumentos(propertyChangedEventArgs.PropertyName);
            RaisePropertyChanged(() => Valido);
        }

        private void AdicionarDocumentos(string propertyName)
        {
            // Only a change named "Selecionado" re-checks the type-dependent documents. Any other
            // property name leaves the document list as it is.
            if (!propertyName.Equals("Selecionado"))
                return;

            // Each dependent document type is passed with the selection flag of the person type it
            // belongs to. CNPJ and CRC follow Contabilista, CRF follows Farmaceutico, and the six
            // prescriber registrations follow Prescritor.
            ValidarDocumento<CNPJ>(TipoFisicaViewModel.Contabilista.Selecionado);
            ValidarDocumento<CRC>(TipoFisicaViewModel.Contabilista.Selecionado);
            ValidarDocumento<CRF>(TipoFisicaViewModel.Farmaceutico.Selecionado);
            ValidarDocumento<CRO>(TipoFisicaViewModel.Prescritor.Selecionado);
            ValidarDocumento<CRM>(TipoFisicaViewModel.Prescritor.Selecionado);
            ValidarDocumento<CRMV>(TipoFisicaViewModel.Prescritor.Selecionado);
            ValidarDocumento<COREN>(TipoFisicaViewModel.Prescritor.Selecionado);
            ValidarDocumento<RMS>(TipoFisicaViewModel.Prescritor.Selecionado);
            ValidarDocumento<CBO>(TipoFisicaViewModel.Prescritor.Selecionado);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Once the DTO holds any prescriber document, all prescriber types are dropped from the
        /// offered list. For example, with a CRM present, CRO, CRMV, COREN, RMS and CBO are no
        /// longer offered, so only one prescriber registration can be chosen from this list.
        /// </summary>
        protected override IEnumerable<TipoDocumento> TiposDocumentoDisponiveis => 
            !Dto.Any(x => x.TipoDocumento.Is<DocumentoPrescritor>()) ? 
                base.TiposDocumentoDisponiveis : 
                base.TiposDocumentoDisponiveis.Where(x=> !x.Is<DocumentoPrescritor>());

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any DTO other than a PessoaDto returns at once, and the base update is not run for
            // it.
            var pessoaDto = dto as PessoaDto;
            if (pessoaDto == null)
                return;

            pessoaDto.Fisica.CarteiraTrabalhoPrevidenciaSocial = ObterNumeroDocumento<CTPS>();
            pessoaDto.Fisica.CartaoNacionalSaude = ObterNumeroDocumento<CNS>();
            pessoaDto.Fisica.NumeroInscricaoTrabalhador = ObterNumeroDocumento<NIT>();
            // When RG or CNH is absent, a null-object DTO is stored instead of null.
            pessoaDto.Fisica.Rg = ObterDocumento<RG>()?.RgDto ?? new RGDtoNull();
            pessoaDto.Fisica.Cnh = ObterDocumento<CNH>()?.CnhDto ?? new CNHDtoNull();
            pessoaDto.Fisica.RegistroMunicipal = ObterNumeroDocumento<RM>();
            pessoaDto.Fisica.Contabilista.CnpjContabilidade = ObterNumeroDocumento<CNPJ>();

            var documentoCrc = ObterDocumento<CRC>();
            // A found CRC is copied as number and UF into a new CRCDto. Otherwise CRCDtoNull is
            // stored; CRF below follows the same pattern.
            pessoaDto.Fisica.Contabilista.Crc = !documentoCrc.IsNull() ? new CRCDto { Numero = documentoCrc.Numero, Uf = documentoCrc.Uf } : new CRCDtoNull();

            var documentoCrf = ObterDocumento<CRF>();
            pessoaDto.Fisica.Farmaceutico.Crf = !documentoCrf.IsNull() ? new CRFDto { Numero = documentoCrf.Numero, Uf = documentoCrf.Uf } : new CRFDtoNull();

            // The first prescriber document found wins, checked in the order CRO, CRM, CRMV,
            // COREN, RMS, CBO.
            var documentoPrescritor = ObterDocumento<CRO>() ?? ObterDocumento<CRM>() ?? ObterDocumento<CRMV>() ?? ObterDocumento<COREN>() ?? ObterDocumento<RMS>() ?? ObterDocumento<CBO>();
            // With no prescriber document, the existing Prescritor number, UF and type on the DTO
            // are left untouched.
            if (!documentoPrescritor.IsNull())
            {
                pessoaDto.Fisica.Prescritor.Numero = documentoPrescritor.Numero;
                pessoaDto.Fisica.Prescritor.Uf = documentoPrescritor.Uf;
                // The prescriber type code comes from the document type cast to
                // DocumentoPrescritor.
                pessoaDto.Fisica.Prescritor.TipoDocumentoPrescritor = new TipoDocumentoPrescritorDto { Codigo = documentoPrescritor.TipoDocumento.To<DocumentoPrescritor>().CodigoDocumentoPrescritor };
            }

            base.AtualizarDto(ref pessoaDto);
        }

        /// <summary>
        /// Non-short-circuit &amp; evaluates every clause. Each clause passes when its person type
        /// is unselected or its required documents exist. For example, Farmaceutico selected with a
        /// CPF but no CRF makes the whole result false.
        /// </summary>
        public override bool Valido =>
            IsLista &
            (!TipoFisicaViewModel.Fornecedor.Selecionado && !TipoFisicaViewModel.Cliente.Selecionado && !TipoFisicaViewModel.Transportadora.Selecionado && !TipoFisicaViewModel.Entregador.Selecionado || Dto.Any(x => x.TipoDocumento.Is<CPF>())) &
            (!TipoFisicaViewModel.Farmaceutico.Selecionado || Dto.Any(x => x.TipoDocumento.Is<CPF>()) && Dto.Any(x => x.TipoDocumento.Is<CRF>())) &
            (!TipoFisicaViewModel.Contabilista.Selecionado || Dto.Any(x => x.TipoDocumento.Is<CPF>()) && Dto.Any(x => x.TipoDocumento.Is<CRC>())) &
            (!TipoFisicaViewModel.Prescritor.Selecionado || Dto.Any(x => x.TipoDocumento.Is<CRO>()) || Dto.Any(x => x.TipoDocumento.Is<COREN>()) || Dto.Any(x => x.TipoDocumento.Is<CRM>()) || Dto.Any(x => x.TipoDocumento.Is<CRMV>()) || Dto.Any(x => x.TipoDocumento.Is<RMS>()) || Dto.Any(x => x.TipoDocumento.Is<CBO>()));

        public override string[] Pendencies
        {
            get
            {
                var retorno = new List<string>();

                // The CPF rule covers the same person types that Valido requires a CPF for, so it
                // is reported once.
                if ((TipoFisicaViewModel.Farmaceutico.Selecionado || TipoFisicaViewModel.Contabilista.Selecionado || TipoFisicaViewModel.Fornecedor.Selecionado || TipoFisicaViewModel.Cliente.Selecionado || TipoFisicaViewModel.Transportadora.Selecionado || TipoFisicaViewModel.Entregador.Selecionado) && !Dto.Any(x => x.TipoDocumento.Is<CPF>()))
                    retorno.Add("O 'CPF' é obrigatório.");
                
                if (TipoFisicaViewModel.Farmaceutico.Selecionado && !Dto.Any(x => x.TipoDocumento.Is<CRF>()))
                    retorno.Add("O 'CRF' é obrigatório.");

                if (TipoFisicaViewModel.Contabilista.Selecionado && !Dto.Any(x => x.TipoDocumento.Is<CRC>()))
                    retorno.Add("O 'CRC' é obrigatório.");                                                                        

                // This is true only when none of the six prescriber document types is present.
                var exigeDocumentoPrescritor = !Dto.Any(x => x.TipoDocumento.Is<CRO>()) && !Dto.Any(x => x.TipoDocumento.Is<CRM>()) && !Dto.Any(x => x.TipoDocumento.Is<COREN>()) && !Dto.Any(x => x.TipoDocumento.Is<CRMV>()) && !Dto.Any(x => x.TipoDocumento.Is<RMS>()) && !Dto.Any(x => x.TipoDocumento.Is<CBO>());
                if (TipoFisicaViewModel.Prescritor.Selecionado && exigeDocumentoPrescritor)
                    retorno.Add("O 'CRM/CRMV/CRO/COREN/RMS' é obrigatório.");

                return retorno.ToArray();
            }
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Detaches both handlers before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            PessoaViewModel.PropertyChanged -= OnPropertyChanged;
            TipoFisicaViewModel.PropertyChanged -= OnPropertyChanged;
            base.Dispose();
        }

        #endregion

    }
}
