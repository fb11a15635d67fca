/*
 * Provides the ECF taxation tab and its view-model, which offers four taxation types in a
 * selectable list and shows the percentage field only for substitution. ProjectedAsViewModel must
 * run first: it builds the list, ties visibility to the selection and loads values from the DTO.
 * AtualizarDto later writes a new ECF DTO into the parent state taxation DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModels;
using MelriRa.Infrastructure.Crosscutting.ViewModels.Entitys;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    /// <summary>
    /// An auxiliary tab titled for ECF taxation, with a subtitle naming type and rate.
    /// </summary>
    public class TributacaoEcfAbaViewModel : AbaAuxiliarViewModelBase
    {
        public TributacaoEcfAbaViewModel(IViewModelDtoBase viewModel)
            : base("Tributação ECF", "Tipo tributação, alíquota", viewModel)
        {
        }
    }

    public class TributacaoEcfViewModel : ViewModelDtoBase<TributacaoEcfDto>
    {
        #region " Construtor "

        public TributacaoEcfViewModel()
        {
        }

        public TributacaoEcfViewModel(TributacaoEcfDto dto)
            : base(dto)
        {
        }

        #endregion

        #region " Propriedades "

        /// <summary>
        /// Created in ProjectedAsViewModel and null before that, so AtualizarDto depends on
        /// projection having run.
        /// </summary>
        public Lista<KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.Tributacao>> Tributacoes { get; set; }

        public MelriRa.Infrastructure.Crosscutting.Enum.Tributacao Tributacao
        {
            get { return GetProperty(() => Tributacao); }
            set { SetProperty(() => Tributacao, value); }
        }

        public decimal Percentual
        {
            get { return GetProperty(() => Percentual); }
            set { SetProperty(() => Percentual, value); }
        }

        /// <summary>
        /// AtualizarDto also reads this to decide whether the percentage is kept.
        /// </summary>
        public Visibility MostrarPercentual
        {
            get { return GetProperty(() => MostrarPercentual); }
            set { SetProperty(() => MostrarPercentual, value); }
        }
        #endregion

        #region " Métodos "

        public override void ProjectedAsViewModel()
        {
            Tributacoes = new Lista<KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.Tributacao>>();
            // Each entry's display text comes from its enum value's description, and entries keep
            // this insertion order.
            Tributacoes.Adicionar(new KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.Tributacao>(MelriRa.Infrastructure.Crosscutting.Enum.Tributacao.Substituicao.RetornarDescricao(), MelriRa.Infrastructure.Crosscutting.Enum.Tributacao.Substituicao));
            Tributacoes.Adicionar(new KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.Tributacao>(MelriRa.Infrastructure.Crosscutting.Enum.Tributacao.NaoTributada.RetornarDescricao(), MelriRa.Infrastructure.Crosscutting.Enum.Tributacao.NaoTributada));
            Tributacoes.Adicionar(new KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.Tributacao>(MelriRa.Infrastructure.Crosscutting.Enum.Tributacao.Isencao.RetornarDescricao(), MelriRa.Infrastructure.Crosscutting.Enum.Tributacao.Isencao));
            Tributacoes.Adicionar(new KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.Tributacao>(MelriRa.Infrastructure.Crosscutting.Enum.Tributacao.NaoIncidencia.RetornarDescricao(), MelriRa.Infrastructure.Crosscutting.Enum.Tributacao.NaoIncidencia));

            // Only Substituicao shows the percentage; every other choice collapses it.
            Tributacoes.WhenAlterouItemSelecionado.Subscribe(x =>
            {
                if (x.Value == MelriRa.Infrastructure.Crosscutting.Enum.Tributacao.Substituicao)
                {
                    MostrarPercentual = Visibility.Visible;
                }
                else
                {
                    MostrarPercentual = Visibility.Collapsed;
                }
            });

            // The subscription is made before positioning, so if positioning raises the selection
            // change, the initial visibility follows the stored type. The comparison uses the
            // underlying integer values.
            Tributacoes.Posicionar(x => (int)x.Value == (int)Dto.Tributacao);

            Tributacao = Dto.Tributacao;
            Percentual = Dto.Percentual;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A DTO of any other type is left untouched.
            var tributacaoEstadualDto = dto as TributacaoEstadualDto;
            if (tributacaoEstadualDto.IsNull())
            {
                return;
            }
            // The type comes from the list selection, not from the Tributacao property. WPF
            // Visibility.Visible is 0, so the rate survives only while the field is shown; for
            // example, NaoTributada with Percentual 12 saves 0.
            tributacaoEstadualDto.TributacaoEcf = new TributacaoEcfDto()
            {
                Tributacao = Tributacoes.ItemSelecionado.Value,
                Percentual = ((byte)MostrarPercentual == 0) ? Percentual : 0,
            };

            base.AtualizarDto(ref tributacaoEstadualDto);
        }

        #endregion
    }
}
