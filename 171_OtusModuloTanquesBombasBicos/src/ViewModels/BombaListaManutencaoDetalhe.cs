/*
 * Lists BombaDto items whose detail form is BombaFichaManutencaoDetalhe; all behaviour comes from
 * ListaDetalheManutencaoBase, and the constructor only hands the DTO sequence to it.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using Otus.Modulo.TanquesBombasBicos.Events;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class BombaListaManutencaoDetalhe : ListaDetalheManutencaoBase<BombaDto, BombaFichaManutencaoDetalhe>
    {
        public BombaListaManutencaoDetalhe(IEnumerable<BombaDto> dtos) : base(dtos) { }     
    }
}
