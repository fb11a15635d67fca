/*
 * Declares the view model that CSTISSFactory returns when CstIss.IsSubstituto is set and IsNormal
 * is not. It adds no members and takes all of its behaviour from ISSNormalViewModel.
 */
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.Enuns;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesMunicipal
{
    public class ISSSubstitutoViewModel : ISSNormalViewModel
    {
        /// <summary>
        /// The DTO is handed unchanged to ISSNormalViewModel's constructor.
        /// </summary>
        public ISSSubstitutoViewModel(ISSDto issDto) : base(issDto)
        {
        }
    }
}
