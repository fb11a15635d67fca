/*
 * Holds the editable observation texts of a fiscal document movement on top of the base auxiliary
 * observation view model, and keeps them in step with the movement DTO held in Dto.
 * ProjectedAsViewModel loads the properties from Dto after the base projection, and AtualizarDto
 * writes them back before delegating to the base. The setters of DadosAdicionais,
 * DocumentosImportados and ObservacaoInteresseFisco pass SetProperty a callback that copies the
 * stored value into Dto, while ObservacaoCalculo is only read from it. Two command parameters open
 * the "ObservacaoDadoAdicionalListaView" selection and append the chosen entries' Conteudo to a
 * text field.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    using System.Linq;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

    /// <summary>
    /// Observacao da Nota Fiscal ViewModel.
    /// </summary>
    public class ObservacaoDocumentoFiscalViewModel : ObservacaoDocumentoAuxiliarViewModel, IViewModelMovimentacaoReferenciada
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ObservacaoDocumentoFiscalViewModel" /> class.
        /// </summary>
        /// <param name="dto">DTO da Movimentacao.</param>
        public ObservacaoDocumentoFiscalViewModel(MovimentacaoDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Obtem o SelecaoCommandParameter para o Commando Adicionar Dados Adicionais.
        /// </summary>       
        public SelecaoCommandParameter<System.Collections.Generic.IEnumerable<ObservacaoDadoAdicionalDto>> DadoAdicionalCommandParameter
        {
            get
            {
                // Each read builds a new parameter whose callback appends the selected entries'
                // Conteudo, space-separated. For example, "Nota A  " with selection ["X","Y"] is
                // trimmed to "Nota A", becomes "Nota A " and then "Nota A X Y"; an empty or null
                // field yields just "X Y".
                return new SelecaoCommandParameter<System.Collections.Generic.IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView", (observacao) =>
                {
                    if (!string.IsNullOrEmpty(this.DadosAdicionais))
                    {
                        // TrimEnd leaves exactly one space as separator however much trailing
                        // whitespace there was; the property is assigned twice here, so its setter
                        // callback runs on both assignments.
                        this.DadosAdicionais = this.DadosAdicionais.TrimEnd() + " ";
                    }

                    this.DadosAdicionais += string.Join(" ", observacao.Select(x => x.Conteudo));
                }, true);
            }
        }

        /// <summary>
        /// Obtem ou define o DadosAdicionais.
        /// </summary>        
        public string DadosAdicionais
        {
            get
            {
                return this.GetProperty(() => this.DadosAdicionais);
            }

            set
            {
                this.SetProperty(
                () => this.DadosAdicionais,
                value,
                () =>
                {
                    // The callback reads the property back instead of using value, so it copies
                    // whatever SetProperty stored.
                    this.Dto.DadosAdicionais = this.DadosAdicionais;
                });
            }
        }

        /// <summary>
        /// Obtem ou define o DocumentosImportados.
        /// </summary>        
        public string DocumentosImportados
        {
            get
            {
                return this.GetProperty(() => this.DocumentosImportados);
            }

            set
            {
                this.SetProperty(
                () => this.DocumentosImportados,
                value,
                () =>
                {
                    ((MovimentacaoBaseDto)this.Dto).ObservacaoDocumentoImportado = this.DocumentosImportados;
                });
            }
        }

        /// <summary>
        /// Obtem o SelecaoCommandParameter para o Commando Adicionar Observação Interesse do Fisco.
        /// </summary>       
        public SelecaoCommandParameter<System.Collections.Generic.IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoInteresseFiscoCommandParameter
        {
            get
            {
                // Same append logic as DadoAdicionalCommandParameter, applied to
                // ObservacaoInteresseFisco with the same selection view.
                return new SelecaoCommandParameter<System.Collections.Generic.IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView", (observacao) =>
                {
                    if (!string.IsNullOrEmpty(this.ObservacaoInteresseFisco))
                    {
                        this.ObservacaoInteresseFisco = this.ObservacaoInteresseFisco.TrimEnd() + " ";
                    }

                    this.ObservacaoInteresseFisco += string.Join(" ", observacao.Select(x => x.Conteudo));
                }, true);
            }
        }

        /// <summary>
        /// Obtem ou define o ObservacaoInteresseFisco.
        /// </summary>        
        public string ObservacaoInteresseFisco
        {
            get
            {
                return this.GetProperty(() => this.ObservacaoInteresseFisco);
            }

            set
            {
                this.SetProperty(
                () => this.ObservacaoInteresseFisco,
                value,
                () =>
                {
                    this.Dto.ObservacaoInteresseFisco = this.ObservacaoInteresseFisco;
                });
            }
        }

        /// <summary>
        /// Obtem ou define o ObservacaoCalculo.
        /// </summary>        
        public string ObservacaoCalculo
        {
            get
            {
                return this.GetProperty(() => this.ObservacaoCalculo);
            }

            set
            {
                // No callback is given, so edits to ObservacaoCalculo never reach Dto; the value
                // is only loaded from it in ProjectedAsViewModel.
                this.SetProperty(
                () => this.ObservacaoCalculo,
                value);
            }
        }

        /// <summary>
        /// Seta as informacoes da movimentacao referenciada.
        /// </summary>
        /// <param name="dto">DTO da Movimentacao.</param>
        public void SetarInformacoesMovimentacoesReferenciada(MovimentacaoDto dto)
        {
            // Appends the referenced movement's Observacao, newline-separated when text already
            // exists: "A" plus "B" gives "A\nB", an empty Observacao gives "B". A null
            // dto.Observacao formats as an empty string.
            this.Observacao += HelperString.IsNullOrEmpty(this.Observacao) ? string.Format("{0}", dto.Observacao) : string.Format("\n{0}", dto.Observacao);
            // Unlike Observacao, the imported-documents text is replaced, not appended, so only
            // the last referenced movement's value survives.
            this.DocumentosImportados = ((MovimentacaoBaseDto)dto).ObservacaoDocumentoImportado;
        }

        /// <inheritdoc/>
        public override void ProjectedAsViewModel()
        {
            // Base projection runs first; the assignments below then go through the setters, whose
            // callbacks write the same values back into Dto.
            base.ProjectedAsViewModel();
            this.DadosAdicionais = this.Dto.DadosAdicionais;
            this.DocumentosImportados = ((MovimentacaoBaseDto)this.Dto).ObservacaoDocumentoImportado;
            this.ObservacaoInteresseFisco = this.Dto.ObservacaoInteresseFisco;
            this.ObservacaoCalculo = this.Dto.ObservacaoCalculo;
        }

        /// <inheritdoc/>
        public override void AtualizarDto<T>(ref T dto)
        {
            // The as-cast yields null when T is not a MovimentacaoDto, and the method then returns
            // without updating Dto or calling the base.
            var movimentacaoDto = dto as MovimentacaoDto;

            if (movimentacaoDto.IsNull())
            {
                return;
            }

            this.Dto.DadosAdicionais = this.DadosAdicionais;
            ((MovimentacaoBaseDto)this.Dto).ObservacaoDocumentoImportado = movimentacaoDto.MovimentacoesReferenciadas.Any() ? this.DocumentosImportados : string.Empty;
            this.Dto.ObservacaoInteresseFisco = this.ObservacaoInteresseFisco;
            // Base update runs last, after this class's fields have been written into Dto.
            base.AtualizarDto(ref movimentacaoDto);
        }
    }
}
