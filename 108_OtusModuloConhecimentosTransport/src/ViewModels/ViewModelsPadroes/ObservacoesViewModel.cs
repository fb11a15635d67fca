/*
 * Holds the free-text observation fields of a CT-e DTO: fisco and contributor observations, two
 * additional-characteristic texts and general observations. ProjectedAsViewModel copies them from
 * the DTO, and AtualizarDto writes them back before the base update. Three of the texts can also
 * be filled from a selection view. Each ...CommandParameter property builds a parameter naming
 * "ObservacaoDadoAdicionalListaView" plus a callback that appends the chosen
 * ObservacaoDadoAdicionalDto contents to its field within a budget of 600, 1600 or 2000
 * characters. PodePesquisarObservacao, fixed in the constructor, tells the view whether that
 * search may be used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes
{
    public class ObservacoesViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
    {
        #region Campo

        #endregion Campo

        #region Construtor

        public ObservacoesViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto)
        {
            // Computed from whether the system data allows the function for the Gerencial,
            // Administrador or AdministradorIndustria types; it is set only here, so it is not
            // recomputed during the life of this instance.
            PodePesquisarObservacao = DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
        }

        #endregion Construtor

        #region Propriedade

        public bool PodePesquisarObservacao
        {
            get { return GetProperty(() => PodePesquisarObservacao); }
            set { SetProperty(() => PodePesquisarObservacao, value); }
        }

        /// <summary>
        /// A new parameter object is built on every read; its callback receives the entries picked
        /// in the selection view.
        /// </summary>
        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoInteresseFiscoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView",
                    observacao =>
                    {
                        // Existing text is trimmed at the end and given one trailing space, so
                        // appended text is separated by exactly one blank.
                        if (!string.IsNullOrEmpty(ObservacoesInteresseFisco))
                        {
                            ObservacoesInteresseFisco = ObservacoesInteresseFisco.TrimEnd() + " ";
                        }

                        // The budget is what remains of 600 characters after the separator; for
                        // example, "abc  " becomes "abc " (4 characters), giving 596. The same
                        // budget is applied to each selected entry on its own, and the entries are
                        // joined with single spaces.
                        var qtdCaractere = 600 - (ObservacoesInteresseFisco ?? string.Empty).Length;
                        ObservacoesInteresseFisco += string.Join(" ", observacao.Select(x => HelperString.CopiarTexto(x.Conteudo, 0, qtdCaractere)));
                    });
            }
        }

        public string ObservacoesInteresseFisco
        {
            get { return GetProperty(() => ObservacoesInteresseFisco); }
            set { SetProperty(() => ObservacoesInteresseFisco, value); }
        }

        /// <summary>
        /// Same append flow as the fisco parameter, applied to the contributor text with a
        /// 1600-character budget.
        /// </summary>
        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoInteresseContribuinteCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView",
                    observacao =>
                    {
                        if (!string.IsNullOrEmpty(ObservacoesInteresseContribuinte))
                        {
                            ObservacoesInteresseContribuinte = ObservacoesInteresseContribuinte.TrimEnd() + " ";
                        }

                        // Example: 100 existing characters, counting the added space, leave 1500
                        // for each selected entry.
                        var qtdCaractere = 1600 - (ObservacoesInteresseContribuinte ?? string.Empty).Length;
                        ObservacoesInteresseContribuinte += string.Join(" ", observacao.Select(x => HelperString.CopiarTexto(x.Conteudo, 0, qtdCaractere)));
                    });
            }
        }

        public string ObservacoesInteresseContribuinte
        {
            get { return GetProperty(() => ObservacoesInteresseContribuinte); }
            set { SetProperty(() => ObservacoesInteresseContribuinte, value); }
        }

        public string CaracteristicaAdicionalTransporte
        {
            get { return GetProperty(() => CaracteristicaAdicionalTransporte); }
            set { SetProperty(() => CaracteristicaAdicionalTransporte, value); }
        }

        public string CaracteristicaAdicionalServico
        {
            get { return GetProperty(() => CaracteristicaAdicionalServico); }
            set { SetProperty(() => CaracteristicaAdicionalServico, value); }
        }

        /// <summary>
        /// Same append flow for the general observations, with a 2000-character budget.
        /// </summary>
        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacoesGeraisCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView",
                    observacao =>
                    {
                        if (!string.IsNullOrEmpty(ObservacoesGerais))
                        {
                            ObservacoesGerais = ObservacoesGerais.TrimEnd() + " ";
                        }

                        // A null field counts as length 0, so the first selection gets the full
                        // 2000; += on null then yields just the joined text.
                        var qtdCaractere = 2000 - (ObservacoesGerais ?? string.Empty).Length;
                        ObservacoesGerais += string.Join(" ", observacao.Select(x => HelperString.CopiarTexto(x.Conteudo, 0, qtdCaractere)));
                    });
            }
        }

        public string ObservacoesGerais
        {
            get { return GetProperty(() => ObservacoesGerais); }
            set { SetProperty(() => ObservacoesGerais, value); }
        }

        #endregion Propriedades

        #region Metodo

        /// <summary>
        /// Plain copy from the DTO with no defaults, so null texts stay null.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            ObservacoesInteresseFisco = Dto.ObservacoesInteresseFisco;
            ObservacoesInteresseContribuinte = Dto.ObservacoesInteresseContribuinte;
            CaracteristicaAdicionalTransporte = Dto.CaracteristicaAdicionalTransporte;
            CaracteristicaAdicionalServico = Dto.CaracteristicaAdicionalServico;
            ObservacoesGerais = Dto.ObservacoesGerais;
        }

        /// <summary>
        /// Writes the five texts back only when the object passed is a
        /// ConhecimentoTransporteEletronicoDto; any other type is left unchanged. The base update
        /// runs last.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var cteViewModelDto = dto as ConhecimentoTransporteEletronicoDto;

            if (cteViewModelDto.IsNull())
            {
                return;
            }

            cteViewModelDto.ObservacoesInteresseFisco = ObservacoesInteresseFisco;
            cteViewModelDto.ObservacoesInteresseContribuinte = ObservacoesInteresseContribuinte;
            cteViewModelDto.CaracteristicaAdicionalTransporte = CaracteristicaAdicionalTransporte;
            cteViewModelDto.CaracteristicaAdicionalServico = CaracteristicaAdicionalServico;
            cteViewModelDto.ObservacoesGerais = ObservacoesGerais;

            #region AtualizarPropriedades

            base.AtualizarDto(ref cteViewModelDto);

            #endregion AtualizarPropriedades
        }

        #endregion Metodo
    }
}
