/*
 * Edit form view model for one PesagemDto: ProjectedAsViewModel copies weight, note and date into
 * bindable properties, and AtualizarDto writes them back together with the current user name
 * before handing off to the base class. A date still at DateTime.MinValue is shown as the current
 * time. ObservacaoCommandParameter opens a list of ObservacaoDadoAdicionalDto entries and appends
 * their contents to the note.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels
{
    public class PesagemFichaManutencaoViewModel : FichaManutencaoDetalheBase<PesagemDto>
    {
        public PesagemFichaManutencaoViewModel(PesagemDto baseDto) : base(baseDto)
        {
        }

        public decimal Peso
        {
            get { return GetProperty(() => Peso); }
            set { SetProperty(() => Peso, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public DateTime DataPesagem
        {
            get { return GetProperty(() => DataPesagem); }
            set { SetProperty(() => DataPesagem, value); }
        }

        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView", observacao =>
                {
                    // Trailing whitespace is trimmed and one space added before appending, so "abc
                    // " with entries "x" and "y" becomes "abc x y"; an empty note gets no leading
                    // space.
                    if (!string.IsNullOrEmpty(Observacao)) { Observacao = Observacao.TrimEnd() + " "; }
                    Observacao += string.Join(" ", observacao.Select(x => x.Conteudo));
                }, true);
            }
        }

        public override void ProjectedAsViewModel()
        {
            Peso = Dto.Peso;
            Observacao = Dto.Observacao;
            // MinValue marks a date never set, so a new record starts at the current time instead.
            DataPesagem = Dto.DataPesagem == DateTime.MinValue ? DateTime.Now : Dto.DataPesagem;
        }
        
        public bool PermiteManutencaoPesagem => DadosSistema.VerificarPermissao<Animal, PermitirManutencaoPesagem>();

        public override void AtualizarDto<T>(ref T dto)
        {
            var tipoDto = dto as PesagemDto;
            // Any dto that is not a PesagemDto is left untouched and the base is not called.
            if (tipoDto.IsNull()) { return; }
            tipoDto.Peso = Peso;
            tipoDto.Observacao = Observacao;
            tipoDto.DataPesagem = DataPesagem;
            // Usuario is overwritten on each save with the logged-in user name, or an empty string
            // when there is none.
            tipoDto.Usuario = DadosSistema.NomeUsuario.ToStringOrEmpty();
            base.AtualizarDto(ref tipoDto);
        }
    }
}
