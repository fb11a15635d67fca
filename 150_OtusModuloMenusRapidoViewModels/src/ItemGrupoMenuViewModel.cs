/*
 * Wraps one complement group of a quick menu so it can be selected in a list and given its own
 * price table. Picking or removing a table writes straight to Dto.TabelaPreco, so nothing has to
 * be copied back and ProjectedAsViewModel stays empty. Toggling Selecionado calls back into the
 * owner through the action given to the constructor.
 */
namespace Otus.Modulo.MenusRapido.ViewModels {
    using System;
    using System.Linq.Expressions;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
    using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using Infraestrutura.ViewModels;

    public class ItemGrupoMenuViewModel : ViewModelDtoBase<GrupoComplementoMenuRapidoDto>
    {
        private readonly Action _propertyChanged;

        public ItemGrupoMenuViewModel(GrupoComplementoMenuRapidoDto dto, Action propertyChanged) : base(dto)
        {
            this._propertyChanged = propertyChanged;
            // Starts from an empty TabelaPrecoDto and takes the Dto's table only when
            // IsExactlyObject accepts it.
            this.TabelaPreco = new TabelaPrecoDto();
            if (dto.TabelaPreco.IsExactlyObject())
            {
                TabelaPreco = dto.TabelaPreco;
            }

            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
        }

        /// <summary>
        /// Pizza groups hide the price table, and every other group type shows it.
        /// </summary>
        public Boolean TabelaPrecoVisivel
            => Dto.Grupo.TipoGrupo != TipoGrupoMenu.Pizza;
  
        public TabelaPrecoDto TabelaPreco
        {
            get => this.GetProperty(() => this.TabelaPreco);
            set => this.SetProperty(() => this.TabelaPreco, value);
        }

        /// <summary>
        /// Sets the view-model property and the Dto together, so both hold the same null object.
        /// </summary>
        private void RemoverTabelaPreco()
        {
            TabelaPreco = new TabelaPrecoDtoNull();
            Dto.TabelaPreco = TabelaPreco;
        }

        private Boolean PodeRemoverTabelaPreco()
            => !this.TabelaPreco.Is<TabelaPrecoDtoNull>();

        public virtual SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<TabelaPrecoDto>
                    (
                        "TabelaPrecoListaView",
                        tabela => {
                            TabelaPreco = tabela;
                            Dto.TabelaPreco = tabela;
                        },
                        true
                    );
            }
        }

        public Boolean Selecionado
        {
            // The owner's action is passed as the SetProperty callback, which lets the owning list
            // react to selection changes.
            set => SetProperty(() => this.Selecionado, value, () => this._propertyChanged.Invoke());
            get => this.GetProperty(() => this.Selecionado);
        }

        public override void ProjectedAsViewModel()
        {            
        }

        public void Selecionar()
            => this.Selecionado = !this.Selecionado;

        public DelegateCommand RemoverTabelaPrecoCommand { get; set; }
    }
}
