/*
 * Edits the agreement part of a legal-entity person: a discount value and a discount type chosen
 * from the TipoDescontoConvenio pairs given by HelperEnum. The list is filled and given a default
 * selection in the constructor. ProjectedAsViewModel then moves the selection to the DTO's type,
 * and AtualizarDto reads that selection back into Juridica.Convenio.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica
{
    public class ConvenioViewModel : TipoCadastro<ConvenioDto, ConvenioDtoNull>
    {
        public ConvenioViewModel(ConvenioDto dto)
            : base(dto)
        {
            TiposDesconto = new Lista<KeyValuePair<string, TipoDescontoConvenio>>();
            TiposDesconto.Adicionar(HelperEnum.ObterParDeValores<TipoDescontoConvenio>());
            // Selects the member whose underlying value is 0, so a new record shows a type before
            // any projection.
            TiposDesconto.Posicionar(x => x.Value == 0);
        }

        public Lista<KeyValuePair<string, TipoDescontoConvenio>> TiposDesconto { get; set; }

        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O campo 'Desconto' é obrigatório.")]
        public decimal Desconto
        {
            get { return GetProperty(() => Desconto); }
            set { SetProperty(() => Desconto, value); }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            Desconto = Dto.Desconto;
            // Runs after the base projection and replaces the constructor's default selection with
            // the stored type.
            TiposDesconto.Posicionar(x => x.Value.Equals(Dto.TipoDesconto));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            if (pessoaDto == null) return;
            var juridicaDto = pessoaDto.Juridica;
            // When not selected, a ConvenioDtoNull is written and the entered discount and type
            // are dropped.
            juridicaDto.Convenio = !Selecionado ? new ConvenioDtoNull() : new ConvenioDto
            {
                Desconto = Desconto,
                TipoDesconto = TiposDesconto.ItemSelecionado.Value
            };
        }
    }
}
