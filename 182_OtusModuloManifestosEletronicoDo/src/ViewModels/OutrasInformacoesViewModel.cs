/*
 * Edits the "other information" part of an MDF-e: the CPF/CNPJ list allowed to fetch the XML, and
 * the additional and complementary texts. ProjectedAsViewModel loads these values from the DTO,
 * and AtualizarDto writes them back. Each text field has a selection parameter that opens
 * ObservacaoDadoAdicionalListaView and appends the chosen observations. AtualizarDto also rebuilds
 * the referenced documents list from the unloading municipalities. The Add command is guarded by
 * PodeAdicionarDocumento, which needs the list that ProjectedAsViewModel creates.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class OutrasInformacoesViewModel : ViewModelDtoBase<ManifestoEletronicoDocumentoFiscalDto>
    {
        public OutrasInformacoesViewModel(ManifestoEletronicoDocumentoFiscalDto dto) : 
            base(dto)
        {
            RemoverDocumentoCommand = new DelegateCommand<string>(RemoverDocumento);
            AdicionarDocumentoCommand = new DelegateCommand(AdicionarDocumento, PodeAdicionarDocumento);
            // Computed once at construction from the current user's roles, so it does not change
            // while the view model lives.
            PodePesquisarObservacao = 
                DadosSistema.PodeExecutarFuncao(typeof(Gerencial), 
                    typeof(Administrador), 
                    typeof(AdministradorIndustria));
        }

        public bool PodePesquisarObservacao
		{
			get { return GetProperty(() => PodePesquisarObservacao); }
			set { SetProperty(() => PodePesquisarObservacao, value); }
		}

		void RemoverDocumento(string obj)
        {
            DocumentosAutorizadosObterXml.Remover(obj);
        }

        bool PodeAdicionarDocumento()
        {
            // False for empty input, before the list exists, or when the same document is already
            // in the list, so duplicates are never added.
            if (!string.IsNullOrEmpty(DocumentoAutorizado) && DocumentosAutorizadosObterXml != null)
            {
                return !DocumentosAutorizadosObterXml.Existe(x => x.Equals(DocumentoAutorizado));
            }

            return false;
        }

        void AdicionarDocumento()
        {
            // The text is checked as a CPF or CNPJ before it is stored. On success the input is
            // cleared, which makes PodeAdicionarDocumento false until a new value is typed.
            if (ValidadorCPFCNPJ.ValidarCpfCnpj(DocumentoAutorizado))
            {
                DocumentosAutorizadosObterXml.Adicionar(DocumentoAutorizado);
                DocumentoAutorizado = string.Empty;
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma("Documento inválido.", false, HorizontalAlignment.Center);
            }
        }

        public Lista<string> DocumentosAutorizadosObterXml
        {
            get { return GetProperty(() => DocumentosAutorizadosObterXml); }
            set { SetProperty(() => DocumentosAutorizadosObterXml, value); }
        }

        public string DocumentoAutorizado
        {
            get { return GetProperty(() => DocumentoAutorizado); }
            set { SetProperty(() => DocumentoAutorizado, value); }
        }

        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> InformacoesAdicionaisCommandParameter => new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView",
            (observacao) =>
        {
            // Trailing blanks are trimmed and one space is added, so the appended text is
            // separated from the existing text by exactly one space.
            if (!string.IsNullOrEmpty(InformacoesAdicionais))
            {
                InformacoesAdicionais = InformacoesAdicionais.TrimEnd() + " ";
            }

            // The remaining room is worked out once from the current length; for example, "abc   "
            // becomes "abc " (4 chars), leaving 1996, and that figure is the limit passed to
            // CopiarTexto for each observation.
            var qtdCaractere = 2000 - InformacoesAdicionais.Length;

            InformacoesAdicionais += string.Join(" ", observacao.Select(x => x.Conteudo.CopiarTexto(0, qtdCaractere)));
        }, true);

        public string InformacoesAdicionais
        {
            get { return GetProperty(() => InformacoesAdicionais); }
            set { SetProperty(() => InformacoesAdicionais, value); }
        }

        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> InformacoesComplementaresCommandParameter => new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView",
            (observacao) =>
            {
                // Same joining rule as the additional information, with a 5000-character budget
                // instead of 2000.
                if (!string.IsNullOrEmpty(InformacoesComplementares))
                {
                    InformacoesComplementares = InformacoesComplementares.TrimEnd() + " ";
                }

                var qtdCaractere = 5000 - InformacoesComplementares.Length;

                InformacoesComplementares += string.Join(" ", observacao.Select(x => x.Conteudo.CopiarTexto(0, qtdCaractere)));
            }, true);

        public string InformacoesComplementares
        {
            get { return GetProperty(() => InformacoesComplementares); }
            set { SetProperty(() => InformacoesComplementares, value); }
        }

        /// <summary>
        /// A fresh Lista is built each time from the DTO's documents, replacing any earlier list.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            DocumentosAutorizadosObterXml = new Lista<string>();

            DocumentosAutorizadosObterXml.Adicionar(Dto.DocumentosAutorizadosObterXml);

            InformacoesAdicionais = Dto.InformacoesAdicionais;
            InformacoesComplementares = Dto.InformacoesComplementares;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoMdfe = dto as ManifestoEletronicoDocumentoFiscalDto;

            // A DTO of another type is left untouched.
            if (HelperObject.IsNull(dtoMdfe))
            {
                return;
            }

            // The items are copied into a new List, so the DTO does not share the view model's
            // collection.
            dtoMdfe.DocumentosAutorizadosObterXml = new List<string>(DocumentosAutorizadosObterXml.Itens);

            dtoMdfe.InformacoesAdicionais = InformacoesAdicionais;
            dtoMdfe.InformacoesComplementares = InformacoesComplementares;

            // The references come from this view model's own Dto, not from the one passed in; each
            // key gets the prefix "CT-e: " or "NF-e: " according to IsCte.
            dtoMdfe.DocumentosReferenciados = Dto.MunicipiosDescarregamento.SelectMany(x => x.DocumentosFiscais.Select(y => $"{(y.IsCte ? "CT-e: " : "NF-e: ")}{y.ChaveAcesso}"));

            base.AtualizarDto(ref dtoMdfe);
        }

        public ICommand<string> RemoverDocumentoCommand { get; set; }

        public ICommand AdicionarDocumentoCommand { get; set; }

        /// <summary>
        /// The document list is disposed through its validation base before the view model's own
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            ((ViewModelValidationBase)DocumentosAutorizadosObterXml).Dispose();
            base.Dispose();
        }
    }
}
