/*
 * Edits one vehicle (VeiculoDto). ProjectedAsViewModel copies the DTO fields into bindable
 * properties and builds three enum pick lists, each preselected with the DTO's value; AtualizarDto
 * writes the properties and the selected enum values back. The UF is chosen through a selection
 * command whose callback sets Uf, which in turn updates UfSigla, the property that carries the
 * required-field rule.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Veiculos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Veiculos
{
    public class VeiculoFichaManutencaoViewModel  : FichaManutencaoDetalheBase<VeiculoDto>
    {
        public VeiculoFichaManutencaoViewModel(VeiculoDto baseDto) : base(baseDto) { }

        /// <summary>
        /// A new parameter object is built on each read; its callback assigns the picked UFDto to
        /// Uf.
        /// </summary>
        public virtual SelecaoCommandParameter<UFDto> UfCommandParameter => new SelecaoCommandParameter<UFDto>("UFListaView", uf => Uf = uf, true);
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'UF' é obrigatório.")]
        public string UfSigla { get { return GetProperty(() => UfSigla); } set { SetProperty(() => UfSigla, value); }}
        /// <summary>
        /// The DevExpress change callback runs only when the value actually changes and copies
        /// Uf.Sigla into UfSigla, so validation sees the chosen UF through UfSigla.
        /// </summary>
        public UFDto Uf { get { return GetProperty(() => Uf); } protected set { SetProperty(() => Uf, value, () => UfSigla = Uf.Sigla); } }
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Placa' é obrigatório.")]
        public string Placa { get { return GetProperty(() => Placa); } set { SetProperty(() => Placa, value); } }
        public string Antt { get { return GetProperty(() => Antt); } set { SetProperty(() => Antt, value); }}
        public string Renavam { get { return GetProperty(() => Renavam); } set { SetProperty(() => Renavam, value); }}
        public int Tara { get { return GetProperty(() => Tara); } set { SetProperty(() => Tara, value); }}
        public int CapacidadeKg { get { return GetProperty(() => CapacidadeKg); } set { SetProperty(() => CapacidadeKg, value); }}
        public int CapacidadeM3 { get { return GetProperty(() => CapacidadeM3); } set { SetProperty(() => CapacidadeM3, value); } }
        public string TermoAutorizacaoFretamento { get { return GetProperty(() => TermoAutorizacaoFretamento); } set { SetProperty(() => TermoAutorizacaoFretamento, value); }}
        public string NumeroRegistroEstadual { get { return GetProperty(() => NumeroRegistroEstadual); } set { SetProperty(() => NumeroRegistroEstadual, value); }}

        public Lista<KeyValuePair<string, TipoRodado>> TiposRodado { get; set; }
        public Lista<KeyValuePair<string, TipoCarroceria>> TiposCarroceria { get; set; }
        public Lista<KeyValuePair<string, ClassificacaoVeiculo>> ClassificacoesVeiculo { get; set; }

        public override void ProjectedAsViewModel()
        {
            // Assigning Uf first also fills UfSigla through its change callback.
            Uf = Dto.Uf;
            Placa = Dto.Placa;
            Antt = Dto.Antt;
            Renavam = Dto.Renavam;
            Tara = Dto.Tara;
            CapacidadeM3 = Dto.CapacidadeM3;
            CapacidadeKg = Dto.CapacidadeKg;
            TermoAutorizacaoFretamento = Dto.TermoAutorizacaoFretamento;
            NumeroRegistroEstadual = Dto.NumeroRegistroEstadual;

            TiposRodado = new Lista<KeyValuePair<string, TipoRodado>>();
            // Each list holds the pairs HelperEnum returns for the enum type, and Posicionar
            // selects the pair whose Value equals the DTO's current value.
            TiposRodado.Adicionar(HelperEnum.ObterParDeValores<TipoRodado>());
            TiposRodado.Posicionar(x => x.Value == Dto.TipoRodado);

            TiposCarroceria = new Lista<KeyValuePair<string, TipoCarroceria>>();
            TiposCarroceria.Adicionar(HelperEnum.ObterParDeValores<TipoCarroceria>());
            TiposCarroceria.Posicionar(x => x.Value == Dto.TipoCarroceria);

            ClassificacoesVeiculo = new Lista<KeyValuePair<string, ClassificacaoVeiculo>>();
            ClassificacoesVeiculo.Adicionar(HelperEnum.ObterParDeValores<ClassificacaoVeiculo>());
            ClassificacoesVeiculo.Posicionar(x => x.Value == Dto.ClassificacaoVeiculo);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var veiculoDto = dto as VeiculoDto;
            // Anything that is not a VeiculoDto is left untouched.
            if (HelperObject.IsNull(veiculoDto))
                return;
            
            veiculoDto.Antt = Antt;
            veiculoDto.Placa = Placa;
            veiculoDto.Uf = Uf;
            veiculoDto.Renavam = Renavam;
            veiculoDto.Tara = Tara;
            veiculoDto.CapacidadeM3 = CapacidadeM3;
            veiculoDto.CapacidadeKg = CapacidadeKg;
            // These three lists exist only after ProjectedAsViewModel, so it must run before
            // AtualizarDto.
            veiculoDto.TipoCarroceria = TiposCarroceria.ItemSelecionado.Value;
            veiculoDto.TipoRodado = TiposRodado.ItemSelecionado.Value;
            veiculoDto.ClassificacaoVeiculo = ClassificacoesVeiculo.ItemSelecionado.Value;
            veiculoDto.TermoAutorizacaoFretamento = TermoAutorizacaoFretamento;
            veiculoDto.NumeroRegistroEstadual = NumeroRegistroEstadual;
            // The base call comes last, after every vehicle field has been copied.
            base.AtualizarDto(ref veiculoDto);
        }
    }
}
