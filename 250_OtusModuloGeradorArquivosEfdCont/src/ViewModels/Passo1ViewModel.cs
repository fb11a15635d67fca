/*
 * Step one of the wizard, holding the reporting period and the special-situation indicator. It is
 * also the principal view model: it creates the form by loading parameters from the service, and
 * it provides the ficha title. ProjectedAsViewModel fills defaults from Dto, and AtualizarDto
 * copies the edited values back onto it.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class Passo1ViewModel : ViewModelDtoBase<MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais.GeradorArquivoEfdContribuicaoDto>,
                                   IViewModelPrincipal
    {
        public Passo1ViewModel() { }

        public Passo1ViewModel(GeradorArquivoEfdContribuicaoDto dto) : base(dto)
        {
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        public Lista<KeyValuePair<string, IndicadorDeSituacaoEspecial>> IndicadoresDeSituacaoEspecial
        {
            get { return GetProperty(() => IndicadoresDeSituacaoEspecial); }
            set { SetProperty(() => IndicadoresDeSituacaoEspecial, value); }

        }
        #region Implements IViewModelPrincipal

        /// <summary>
        /// Defaults the period to the whole previous calendar month and selects the indicator that
        /// Dto already holds.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // Month and year both come from the date shifted back one month. In January this
            // yields December of the prior year, whereas DateTime.Now.Year would pair December
            // with the current year.
            var mesAtual = DateTime.Now.AddMonths(-1).Month;
            var anoAtual = DateTime.Now.AddMonths(-1).Year;

            DataInicial = new DateTime(anoAtual, mesAtual, 1);
            // DaysInMonth gives the last day, which is 28 or 29 for February depending on the
            // year.
            DataFinal = new DateTime(anoAtual, mesAtual, DateTime.DaysInMonth(anoAtual, mesAtual));

            IndicadoresDeSituacaoEspecial = new Lista<KeyValuePair<string, IndicadorDeSituacaoEspecial>>();
            IndicadoresDeSituacaoEspecial.Adicionar(HelperEnum.ObterParDeValores<IndicadorDeSituacaoEspecial>());
            // Posicionar selects the pair whose Value equals Dto.IndicadorDeSituacaoEspecial, so a
            // reopened form shows the stored choice.
            IndicadoresDeSituacaoEspecial.Posicionar(x=>x.Value.Equals(Dto.IndicadorDeSituacaoEspecial));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var outDto = dto as GeradorArquivoEfdContribuicaoDto;

            // The cast yields null for any other DTO type, and in that case nothing is written,
            // not even by the base class.
            if (HelperObject.IsNull(outDto))
                return;

            outDto.DataInicial = this.DataInicial;
            outDto.DataFinal = this.DataFinal;
            // The indicator is taken from the list's selected pair, not from a separate property.
            outDto.IndicadorDeSituacaoEspecial = this.IndicadoresDeSituacaoEspecial.ItemSelecionado.Value;

            base.AtualizarDto(ref outDto);
        }

        #endregion

        #region Implements IViewModelTitulo

        public string ToTituloLista()
        {
            // An empty title is returned for the list.
            return string.Empty;
        }

        #endregion

        #region Implements IViewModelFormulario

        public IFormulario CriarFormulario()
        {
            // Fetches the parameter DTO through the service channel's
            // ObterParametrosArquivoEfdContribuicaoDto and wraps it in the seven-step form.
            return new GeradorArquivoEfdContribuicaoFormulario(DadosSistema.GetService().Canal<IGeradorArquivoEfdContribuicaoModuleService, GeradorArquivoEfdContribuicaoDto>(s => s.ObterParametrosArquivoEfdContribuicaoDto()));
        }

        #endregion

        #region Implements IViewModelTituloFicha

        public string ToTituloFicha()
        { 
            return "Geração de arquivo EFD Contribuições";
        }

        #endregion
    }
}
