/*
 * Presents a GrupoMenuRapidoDto for editing. ProjectedAsViewModel copies the DTO into bindable
 * properties: it decompresses the image, builds the group-type list and picks which item
 * descriptions to show. AtualizarDto writes the edited values back and recompresses the image.
 * Changing the selected group type raises AlterouTipoGrupoEvent and hides the price table for Pixa
 * groups. A price table is chosen through a selection command parameter and cleared by storing a
 * TabelaPrecoDtoNull. The class also supplies the form, the titles and a toggled Selecionado flag
 * for list screens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Media.Imaging;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GruposMenuRapido.Views;

namespace Otus.Modulo.GruposMenuRapido.ViewModels
{
    public class GrupoMenuViewModel : ViewModelDtoBase<GrupoMenuRapidoDto>, IViewModelPrincipal, IViewModelSelecao
    {
        public event EventHandler<TipoGrupoMenu> AlterouTipoGrupoEvent;

        public GrupoMenuViewModel()
        {
        }

        /// <summary>
        /// Only this constructor creates RemoverTabelaPrecoCommand; the parameterless one leaves it
        /// null.
        /// </summary>
        public GrupoMenuViewModel(GrupoMenuRapidoDto dto) : base(dto)
        {
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
        }

        /// <summary>
        /// Set by the group-type selection handler: false for Pixa groups, true for every other
        /// type.
        /// </summary>
        public Boolean TabelaPrecoVisivel
        {
            get { return GetProperty(() => TabelaPrecoVisivel); }
            set { SetProperty(() => TabelaPrecoVisivel, value); }
        }

        public Boolean Ativo
        {
            get { return GetProperty(() => Ativo); }
            set { SetProperty(() => Ativo, value); }
        }

        public BitmapSource Imagem
        {
            get { return GetProperty(() => Imagem); }
            set { SetProperty(() => Imagem, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public String Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public Lista<KeyValuePair<String, TipoGrupoMenu>> TiposGrupo
        {
            get { return GetProperty(() => TiposGrupo); }
            set { SetProperty(() => TiposGrupo, value); }
        }

        public String Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public IEnumerable<String> ItensToText
        {
            get { return GetProperty(() => ItensToText); }
            set { SetProperty(() => ItensToText, value); }
        }

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            set { SetProperty(() => TabelaPreco, value); }
        }

        private void RemoverTabelaPreco()
        {
            // Clearing stores a TabelaPrecoDtoNull object rather than null, and that object is
            // also what AtualizarDto copies into the DTO.
            TabelaPreco = new TabelaPrecoDtoNull();
        }

        private Boolean PodeRemoverTabelaPreco()
        {
            // Keeps the remove command disabled while the current value is already a
            // TabelaPrecoDtoNull.
            return HelperObject.Is<TabelaPrecoDtoNull>(TabelaPreco) == false;
        }

        public virtual SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter
        {
            get
            {
                // A new parameter is built on every read. It names the list view to open, and its
                // callback assigns the chosen table to TabelaPreco.
                return new SelecaoCommandParameter<TabelaPrecoDto>(
                    "TabelaPrecoListaView",
                    tabela => TabelaPreco = tabela);
            }
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            // The stored image is compressed bytes; AtualizarDto reverses this with
            // HelperImage.Compress.
            Imagem = HelperImage.ToBitmapSource(HelperImage.Decompress(Dto.Imagem));

            TiposGrupo = new Lista<KeyValuePair<String, TipoGrupoMenu>>();
            TiposGrupo.AdicionarSemPosicionar(HelperEnum.ObterParDeValores<TipoGrupoMenu>());
            // The handler is attached before Posicionar, so it is already in place when the stored
            // TipoGrupo is selected.
            TiposGrupo.AlterouItemSelecionadoEvent += TiposGrupoOnAlterouItemSelecionadoEvent;
            TiposGrupo.Posicionar(x => x.Value.Equals(Dto.TipoGrupo));

            Observacao = this.Dto.Observacao;

            // Pixa groups show their selected predefined texts, Adicional groups show their add-on
            // descriptions, and every other type shows bonus descriptions. If Adicionais or
            // Bonificacoes is null, ?. skips the whole chain, so ItensToText becomes null.
            ItensToText = Dto.TipoGrupo == TipoGrupoMenu.Adicional ? Dto.Adicionais?.Select(x => x.DescricaoTela).ToListEmptyWhenNull() :
                          Dto.TipoGrupo == TipoGrupoMenu.Pixa ? Dto.PredefinicoesSelecionadas.ToListEmptyWhenNull() :
                                                                Dto.Bonificacoes?.Select(x => x.DescricaoTela).ToListEmptyWhenNull();

            TabelaPreco = Dto.TabelaPreco;
        }

        private void TiposGrupoOnAlterouItemSelecionadoEvent(Object sender, KeyValuePair<String, TipoGrupoMenu> keyValuePair)
        {
            AlterouTipoGrupoEvent?.Invoke(this, keyValuePair.Value);
            TabelaPrecoVisivel = !keyValuePair.Value.Equals(TipoGrupoMenu.Pixa);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any DTO of another type is left untouched.
            if (dto is GrupoMenuRapidoDto == false)
                return;

            GrupoMenuRapidoDto grupoDto = dto as GrupoMenuRapidoDto;
            grupoDto.Ativo = Ativo;
            grupoDto.Descricao = Descricao;
            grupoDto.Imagem = HelperImage.Compress(Imagem);
            // The group type comes from the list's selected item, so ProjectedAsViewModel must
            // have built TiposGrupo first.
            grupoDto.TipoGrupo = TiposGrupo.ItemSelecionado.Value;
            grupoDto.Observacao = Observacao;
            grupoDto.TabelaPreco = TabelaPreco;
            
            base.AtualizarDto(ref grupoDto);
        }

        public IFormulario CriarFormulario()
        {
            // The form gets the same Dto instance this view model wraps.
            return new GrupoMenuFormulario(this.Dto);
        }
        public String ToTituloLista()
        {
            return "Grupos de complementos";
        }

        public String ToTituloFicha()
        {
            return "Grupos de complementos";
        }

        public Boolean Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public DelegateCommand RemoverTabelaPrecoCommand { get; set; }

        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }

        public override void Dispose()
        {
            // TiposGrupo is created only in ProjectedAsViewModel, hence the null-conditional call.
            TiposGrupo?.Dispose();
            base.Dispose();
        }
    }
}
