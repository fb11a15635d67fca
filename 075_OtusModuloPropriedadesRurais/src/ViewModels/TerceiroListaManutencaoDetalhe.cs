/*
 * Editable list of third-party entries built from the given DTOs, with
 * TerceiroFichaManutencaoDetalhe as its detail form type.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.PropriedadesRurais;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.PropriedadesRurais.ViewModels
{
    public class TerceiroListaManutencaoDetalhe : ListaDetalheManutencaoBase<TerceiroDto, TerceiroFichaManutencaoDetalhe>
    {
        public TerceiroListaManutencaoDetalhe(IEnumerable<TerceiroDto> dtos)
            : base(dtos)
        {
        }
    }
}
