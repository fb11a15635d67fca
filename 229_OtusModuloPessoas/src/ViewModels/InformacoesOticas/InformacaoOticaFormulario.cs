/*
 * Builds the editable form for a person's optical records from a PessoaDto. It adds two tabs in
 * order: first the prescriptions, then the attachments.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Anexos;
using System;
using System.Linq;

namespace Otus.Modulo.Pessoas.ViewModels.InformacoesOticas
{
    public class InformacaoOticaFormulario : FormularioEditavel<PessoaDto>
    {
        public InformacaoOticaFormulario(PessoaDto dto, NavigationBase navigation, Action gravar) : base(dto)
        {
            // The prescription list is sorted by DataEmissao descending into a new list, so the
            // newest appears first. Navigation and the save callback pass through unchanged.
            AdicionarProjetarAbas(
                new InformacaoOticaAbaViewModel(new InformacaoOticaViewModel(dto.Fisica.Paciente.InformacoesOticas.OrderByDescending(x => x.DataEmissao).ToList(), dto, navigation, gravar)));
            AdicionarProjetarAbas(
                new PessoaAnexosAbaViewModel(new PessoaAnexosViewModel(dto, DadosSistema.GetService())));
        }
    }
}
