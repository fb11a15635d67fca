/*
 * View model for a product's special price condition. ProjectedAsViewModel copies price, quantity
 * and validity dates out of Dto.CondicaoEspecial and builds the type combo, whose selection drives
 * the numeric mask. AtualizarDto writes the values back, choosing a real or null-object condition
 * from the quantity and turning on the one flag that matches the selected type.
 * ValidarItemSelecionado reads Tipos, so projection must run before it.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.ViewModels.CondicoesEspecial.Tipos;

namespace Otus.Modulo.ProdutosServicos.ViewModels.CondicoesEspecial
{
    public class CondicaoEspecialViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>
    {
        public CondicaoEspecialViewModel(ProdutoServicoEmpresaDto dto)
            : base(dto)
        {
        }

        public TipoComboBoxViewModel Tipos { get; set; }

        public decimal Preco
        {
            get { return GetProperty(() => Preco); }
            set { SetProperty(() => Preco, value); }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        public DateTime DataVigenciaInicial
        {
            get { return GetProperty(() => DataVigenciaInicial); }
            set { SetProperty(() => DataVigenciaInicial, value); }
        }

        public DateTime DataVigenciaFinal
        {
            get { return GetProperty(() => DataVigenciaFinal); }
            set { SetProperty(() => DataVigenciaFinal, value); }
        }

        public string Mascara
        {
            get { return GetProperty(() => Mascara); }
            set { SetProperty(() => Mascara, value); }
        }

        public override void ProjectedAsViewModel()
        {
            this.Preco = Dto.CondicaoEspecial.Preco;
            this.Quantidade = Dto.CondicaoEspecial.Quantidade;
            this.DataVigenciaInicial = Dto.CondicaoEspecial.DataVigenciaInicial;
            this.DataVigenciaFinal = Dto.CondicaoEspecial.DataVigenciaFinal;

            // Each projection creates a new combo from the stored condition and subscribes the
            // handler to that new instance.
            this.Tipos = new TipoComboBoxViewModel(Dto.CondicaoEspecial);

            this.Tipos.AlterouItemSelecionadoEvent += TiposOnAlterouItemSelecionadoEvent;
            // Sets the mask for the type the combo starts with, since the event only covers later
            // changes.
            ValidarItemSelecionado();

            RaisePropertyChanged(() => Pendencies);
        }

        public void ValidarItemSelecionado()
        {
            // These are standard .NET numeric formats: n0 shows no decimal places for the
            // last-item type, and every other type gets n2, two places.
            Mascara = (Tipos.ItemSelecionado.Is<PrecoDiferenciadoUltimoItem>()) ? "n0" : "n2";
        }

        private void TiposOnAlterouItemSelecionadoEvent(object sender, Tipo tipo)
        {
            ValidarItemSelecionado();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var produtoServicoEmpresaDto = dto as ProdutoServicoEmpresaDto;

            if (produtoServicoEmpresaDto.IsNull())
                return;

            // A quantity of 0 or less stores a CondicaoEspecialDtoNull instead of a real
            // condition, and it still receives the field values below. For example, Quantidade 5
            // yields a new CondicaoEspecialDto.
            produtoServicoEmpresaDto.CondicaoEspecial = (Quantidade > 0) ? new CondicaoEspecialDto() : (CondicaoEspecialDto)new CondicaoEspecialDtoNull();
            produtoServicoEmpresaDto.CondicaoEspecial.Preco = Preco;
            produtoServicoEmpresaDto.CondicaoEspecial.Quantidade = Quantidade;
            produtoServicoEmpresaDto.CondicaoEspecial.DataVigenciaInicial = DataVigenciaInicial;
            produtoServicoEmpresaDto.CondicaoEspecial.DataVigenciaFinal = DataVigenciaFinal;
            // All four flags are cleared first so that at most one ends up true. If the selection
            // matches none of the four types, all of them stay false.
            produtoServicoEmpresaDto.CondicaoEspecial.PrecoDiferenciadoUltimoItem = false;
            produtoServicoEmpresaDto.CondicaoEspecial.PrecoDiferenciadoTodosOsItens = false;
            produtoServicoEmpresaDto.CondicaoEspecial.PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade = false;
            produtoServicoEmpresaDto.CondicaoEspecial.PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade = false;

            if (Tipos.ItemSelecionado.Is<PrecoDiferenciadoUltimoItem>())
            {
                produtoServicoEmpresaDto.CondicaoEspecial.PrecoDiferenciadoUltimoItem = true;
            }
            else if (Tipos.ItemSelecionado.Is<PrecoDiferenciadoTodosOsItens>())
            {
                produtoServicoEmpresaDto.CondicaoEspecial.PrecoDiferenciadoTodosOsItens = true;
            }
            else if (Tipos.ItemSelecionado.Is<PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade>())
            {
                produtoServicoEmpresaDto.CondicaoEspecial.PrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade = true;
            }
            else if (Tipos.ItemSelecionado.Is<PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade>())
            {
                produtoServicoEmpresaDto.CondicaoEspecial.PercentualDescontoTodosOsItensAPartirDeterminadaQuantidade = true;
            }

            // Base processing runs last, after the condition is fully filled in.
            base.AtualizarDto(ref produtoServicoEmpresaDto);
        }
    }
}
