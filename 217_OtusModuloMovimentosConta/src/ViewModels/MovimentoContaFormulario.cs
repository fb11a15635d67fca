/*
 * Builds a movement form with two tabs: main data and attachments. The attachments tab is built
 * the same way by both constructors and gets its service from DadosSistema.GetService().
 */
using System;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.MovimentosConta.ViewModels
{
    public class MovimentoContaFormulario : FormularioEntity<MovimentoContaDto>
    {
        public MovimentoContaFormulario(MovimentoContaDto dto)
            : base(dto)
        {
            // The main tab reads the base class's Dto property, while the attachments tab receives
            // the dto argument.
            AdicionarProjetarAbas(new MovimentoContaAbaViewModel(new MovimentoContaViewModel(Dto)),
                new MovimentoContaAnexosAbaViewModel(new MovimentoContaAnexosViewModel(dto, DadosSistema.GetService())));
        }

        /// <summary>
        /// Adds the selected account id and save callback, which are passed to the main tab's view
        /// model. The add form uses this constructor.
        /// </summary>
        public MovimentoContaFormulario(MovimentoContaDto dto, string idContaSelecionada, Action<bool> onSalvar)
            : base(dto)
        {
            AdicionarProjetarAbas(
                new MovimentoContaAbaViewModel(new MovimentoContaViewModel(Dto, idContaSelecionada, onSalvar)),
                new MovimentoContaAnexosAbaViewModel(new MovimentoContaAnexosViewModel(dto, DadosSistema.GetService())));
        }
    }
}
