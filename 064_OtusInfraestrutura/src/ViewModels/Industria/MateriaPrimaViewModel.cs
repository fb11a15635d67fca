/*
 * Edits one entry backed by a MateriaPrimaDto and keeps the view properties and the DTO in step.
 * ProjectedAsViewModel loads the DTO into the properties, and after that each setter writes its
 * value back into Dto. Quantity is a decimal number of hours, also shown in two clock-style forms.
 * Quantity and cost changes call the owner's callback, and the remove command hands this instance
 * to the owner's action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Industria
{
    public class MateriaPrimaViewModel : ViewModelDtoBase<MateriaPrimaDto>
    {
        /// <summary>
        /// Owner callback that runs after Quantidade or PrecoCusto changes; the other properties
        /// don't call it.
        /// </summary>
        private readonly Action _propertyChanged;
        private DateTime _quantidadeEmHora;

        public MateriaPrimaViewModel(MateriaPrimaDto materiaPrimaDto, Action<MateriaPrimaViewModel> acaoRemoverMateriaPrima, Action propertyChanged)
            : base(materiaPrimaDto)
        {
            _propertyChanged = propertyChanged;
            RemoverMateriaPrimaCommand = new DelegateCommand(() => acaoRemoverMateriaPrima(this));
            AlterarObservacaoCommand = new DelegateCommand(AlterarObservacao);
        }

        /// <summary>
        /// Only an OK result from the prefilled dialog replaces Observacao.
        /// </summary>
        void AlterarObservacao()
        {
            var observacao = Observacao.ToStringEmptyWhenNull();

            if (DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação", "Informe a observação", null, false, false, false, observacao, false, true) != MessageBoxResult.OK)
                return;

            Observacao = observacao;
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set
            {
                SetProperty(() => Observacao, value, () =>
                {
                    // Null is stored as empty in the DTO, and ToText is raised again because it
                    // embeds the observation.
                    Dto.Observacao = Observacao.ToStringEmptyWhenNull();
                    RaisePropertyChanged(() => ToText);
                });
            }
        }

        public string ToText
        {
            get { return string.IsNullOrEmpty(Observacao) ? Dto.Descricao : string.Format("{0}\nObservação: {1}", Dto.Descricao, Observacao); }
        }

        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O campo 'Quantidade' é obrigatório")]
        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set
            {
                SetProperty(() => Quantidade, value, () =>
                {
                    Dto.Quantidade = Quantidade;
                    _propertyChanged();
                });
            }
        }

        public string QuantidadeEmHorasDisplay
        {
            get
            {
                var hora = (int)Quantidade;
                // 1.5 hours gives hora 1 and minuto 30; the fraction times 60 is rounded half away
                // from zero.
                var minuto = (int)Math.Round((Quantidade - hora) * 60, MidpointRounding.AwayFromZero);

                return string.Format("{0}:{1}", hora.ToStringLeftZero(3), minuto.ToStringLeftZero(2));
            }
            set
            {
                // The left three characters are hours and the right two are minutes, so "002:45"
                // gives 2*60+45 = 165 minutes and Quantidade becomes 165/60 = 2.75.
                var formatoHora = value.CopiarTexto(Sentido.Esquerda, 3).ToInt();
                var formatoMinuto = value.CopiarTexto(Sentido.Direita, 2).ToInt();

                var minuto = formatoHora*60 + formatoMinuto;

                Quantidade = minuto/60m;
            }
        }

        public DateTime QuantidadeEmHora
        {
            get
            {
                // Rounds to whole minutes using Math.Round's default to-even rule, then parses
                // "hh:mm" as a time on the current date: 1.75 gives 105 minutes and "01:45". The
                // hh format holds only the TimeSpan's hours component, without days.
                var timeSpan = TimeSpan.FromMinutes((double) Math.Round(Quantidade * 60));
                _quantidadeEmHora = Convert.ToDateTime(timeSpan.ToString("hh':'mm"));

                return GetProperty(() => _quantidadeEmHora);
            }
            set
            {
                // Only the time of day counts: 01:45 gives 105/60 = 1.75. It goes through
                // Quantidade, so the DTO and the owner update first.
                Quantidade = (decimal) value.TimeOfDay.TotalMinutes/60;
                SetProperty(() => QuantidadeEmHora, value);
            }
        }

        public decimal PrecoCusto
        {
            get { return GetProperty(() => PrecoCusto); }
            set
            {
                SetProperty(() => PrecoCusto, value, () =>
                {
                    Dto.PrecoCusto = PrecoCusto;
                    _propertyChanged();
                });
            }
        }

        public bool MostrarQuantidadeEmHora
        {
            get { return GetProperty(() => MostrarQuantidadeEmHora); }
            set { SetProperty(() => MostrarQuantidadeEmHora, value); }
        }

        public decimal PercentualPerda
        {
            get { return GetProperty(() => PercentualPerda); }
            set { SetProperty(() => PercentualPerda, value, () => Dto.PercentualPerda = PercentualPerda); }
        }

        public override void ProjectedAsViewModel()
        {
            // These go through the setters, so DTO write-backs and owner callbacks can fire during
            // projection.
            Quantidade = Dto.Quantidade;
            PercentualPerda = Dto.PercentualPerda;
            PrecoCusto = Dto.PrecoCusto;
            Observacao = Dto.Observacao;
            MostrarQuantidadeEmHora = Dto.MostrarQuantidadeEmHora;
        }

        public MateriaPrimaDto ObterDto()
        {
            return Dto;
        }

        public void AtualizarCusto(IEnumerable<MateriaPrimaCustoDto> materiasPrimasCustos)
        {
            // Requires an entry with this item's ProdutoReferencia; the cost of the first match is
            // applied through PrecoCusto.
            PrecoCusto = materiasPrimasCustos.FirstOrDefault(x => x.ProdutoReferencia.Equals(Dto.ProdutoReferencia)).PrecoCusto;
        }

        #region [ Commands ]

        public ICommand RemoverMateriaPrimaCommand { get; set; }
        public ICommand AlterarObservacaoCommand { get; set; }

        #endregion
    }
}
