/*
 * Holds the optical-record DTOs for the maintenance list and turns each one into a ficha view
 * model through a factory supplied by the caller.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;

namespace Otus.Modulo.Pessoas.ViewModels.InformacoesOticas
{
    public class InformacaoOticaListaManutencaoViewModel : ListaDetalheManutencaoBase<InformacaoOticaDto, InformacaoOticaFichaManutencaoViewModel>
    {
        public InformacaoOticaListaManutencaoViewModel(IEnumerable<InformacaoOticaDto> dtos)
            : base(dtos)
        {

        }

        /// <summary>
        /// Runs the factory on every DTO in Dtos order and passes each result to Adicionar. A
        /// second call runs the factory over the same DTOs again.
        /// </summary>
        public void InstanciarFichas(Func<InformacaoOticaDto, InformacaoOticaFichaManutencaoViewModel> instanciar)
        {
            foreach (var item in Dtos)
            {
                Adicionar(instanciar(item));
            }
        }
    }
}
