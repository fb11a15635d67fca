/*
 * Edits an item's ISS data: the occurrence and incidence municipalities, the ISS CST, and a child
 * IISSViewModel that CSTISSFactory builds for that CST. The selection parameters open list views
 * whose callbacks fill these properties. ProjectedAsViewModel loads everything from the ItemDto,
 * replaces zero municipality codes with the issuer's code and looks up display names. Changing Cst
 * flushes the old child into the cached _dto and builds a new one, and AtualizarDto writes the
 * child's ISSDto and both codes back to the item.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesMunicipal
{
    #region Using

    using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesMunicipal;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.ValueObject;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using Otus.Infraestrutura.ViewModels;
    using Otus.Infraestrutura.Models;

    #endregion Using

    public class ISSViewModel : ViewModelDtoBase<ItemDto>
    {
        /// <summary>
        /// Holds the ISSDto taken from the item on projection; OnAlterouCst writes the outgoing
        /// child into it and builds the next child from it.
        /// </summary>
        private ISSDto _dto;

        #region Construtores 

        public ISSViewModel(ItemDto dto) : base(dto)
        {
        }

        #endregion Construtores

        #region Propriedades

        public ISelecaoCommandParameter MunicipioOcorrenciaCommandParameter
        {
            get
            {
                // A new parameter is built on each get, and its callback copies the chosen
                // municipality's IBGE code and display text into the occurrence properties.
                return new SelecaoCommandParameter<MunicipioDto>(
                    "MunicipioListaView",
                    c =>
                        {
                            this.CodigoIbgeMunicipioOcorrencia = c.CodigoIbge;
                            this.NomeMunicipioOcorrencia = c.ToText;
                        },
                    true);
            }
        }

        /// <summary>
        /// Because the range starts at 1, the value 0 of an unset code fails validation, and each
        /// change raises PropertyChanged for Valido so that it is re-read.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "O campo 'Município de ocorrência' é obrigatório.")]
        public int CodigoIbgeMunicipioOcorrencia
        {
            get { return GetProperty(() => CodigoIbgeMunicipioOcorrencia); }
            set { SetProperty(() => CodigoIbgeMunicipioOcorrencia, value, () => this.RaisePropertyChanged(() => Valido)); }
        }

        public string NomeMunicipioOcorrencia
        {
            get { return GetProperty(() => NomeMunicipioOcorrencia); }
            set { SetProperty(() => NomeMunicipioOcorrencia, value); }
        }

        public ISelecaoCommandParameter MunicipioIncidenciaCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<MunicipioDto>(
                    "MunicipioListaView",
                    c =>
                        {
                            this.CodigoIbgeMunicipioIncidencia = c.CodigoIbge;
                            this.NomeMunicipioIncidencia = c.ToText;
                        },
                    true);
            }
        }

        [Range(1, int.MaxValue, ErrorMessage = "O campo 'Município de incidência' é obrigatório.")]
        public int CodigoIbgeMunicipioIncidencia
        {
            get { return GetProperty(() => CodigoIbgeMunicipioIncidencia); }
            set { SetProperty(() => CodigoIbgeMunicipioIncidencia, value, () => this.RaisePropertyChanged<bool>(() => this.Valido)); }
        }

        public string NomeMunicipioIncidencia
        {
            get { return GetProperty(() => NomeMunicipioIncidencia); }
            set { SetProperty(() => NomeMunicipioIncidencia, value); }
        }

        public ISelecaoCommandParameter CstCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CSTISSDto>(
                    "CSTISSListaView",
                    cst => this.Cst = cst,
                    true);
            }
        }

        public CSTISSDto Cst
        {
            get { return GetProperty(() => Cst); }
            set { SetProperty(() => Cst, value, OnAlterouCst); }
        }

        private void OnAlterouCst()
        {
            // ViewModel is null on the first CST assignment, so nothing is flushed then; on later
            // changes the previous child writes its values into _dto before the CST is replaced.
            this.ViewModel?.AtualizarDto(ref _dto);
            this._dto.CstIss = this.Cst;
            this.ViewModel = FluentFactory<CSTISSFactory>.Init().Criar(this._dto);
            this.ViewModel.ProjectedAsViewModel();
        }

        public IISSViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        #endregion Propriedades
       
        public override void AtualizarDto<T>(ref T dto)
        {
            if (HelperObject.IsNull(dto as ItemDto)) return;

            ItemDto itemDto = (ItemDto)(object)dto;

            // The ISSDto starts with only the current CST and is then filled by the child, so any
            // ISS fields the child does not write keep their defaults instead of the item's
            // earlier values.
            var issDto = new ISSDto()
                            {
                                CstIss = Cst
                            };

            this.ViewModel.AtualizarDto(ref issDto);
            itemDto.Iss = issDto;

            itemDto.CodigoIbgeMunicipioOcorrencia = this.CodigoIbgeMunicipioOcorrencia;
            itemDto.CodigoIbgeMunicipioIncidencia = this.CodigoIbgeMunicipioIncidencia;

            base.AtualizarDto(ref itemDto);
        }

        public override void ProjectedAsViewModel()
        {
            _dto = this.Dto.Iss;
            // Assigning Cst runs OnAlterouCst, which uses _dto and creates ViewModel, so _dto must
            // be set on the line before, and this step is what gives AtualizarDto a non-null
            // ViewModel.
            this.Cst = this.Dto.Iss.CstIss;
            // A stored 0 means no municipality was chosen: with a stored 0 and an issuer code of
            // 100 the result is 100, while a stored 200 stays 200.
            this.CodigoIbgeMunicipioOcorrencia = this.Dto.CodigoIbgeMunicipioOcorrencia == 0 ? DadosSistema.CodigoIbgeMunicipioEmitente : this.Dto.CodigoIbgeMunicipioOcorrencia;
            this.CodigoIbgeMunicipioIncidencia = this.Dto.CodigoIbgeMunicipioIncidencia == 0 ? DadosSistema.CodigoIbgeMunicipioEmitente : this.Dto.CodigoIbgeMunicipioIncidencia;

            var municipio = new MunicipioValueObjectRepository().Dados.FirstOrDefault(x => x.CodigoIbge.Equals(this.CodigoIbgeMunicipioOcorrencia));

            // When no municipality matches, the null-conditionals produce just "-" instead of
            // throwing.
            this.NomeMunicipioOcorrencia = $"{municipio?.Nome}-{municipio?.Uf?.Sigla}";

            // Incidence needs its own lookup only when it differs from occurrence; otherwise the
            // occurrence name is reused.
            if (this.CodigoIbgeMunicipioOcorrencia != this.CodigoIbgeMunicipioIncidencia && this.CodigoIbgeMunicipioIncidencia != 0)
            {
                var municipio2 = new MunicipioValueObjectRepository().Dados.FirstOrDefault(x => x.CodigoIbge.Equals(this.CodigoIbgeMunicipioIncidencia));
                
                this.NomeMunicipioIncidencia = $"{municipio2.Nome}-{municipio2.Uf.Sigla}";
            }
            else
            {
                this.NomeMunicipioIncidencia = this.NomeMunicipioOcorrencia;
            }
        }
    }
}
