/*
 * Abstract root for these setting view models. It copies the title from the TipoDto and exposes it
 * as an observable property through BindableBase's GetProperty and SetProperty.
 */
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.ENatura.AutorizacaoEmissao;
using MelriRa.Application.Main.Dto.EnvioPafEcf;
using MelriRa.Application.Main.Dto.Financeiros.BoletosCobranca;
using MelriRa.Application.Main.Dto.Marketplace;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Dto.Financas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Documentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Mensagens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Views;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public abstract class TipoViewModelBase : BindableBase
    {
        protected TipoViewModelBase(TipoDto dto)
        {
            // dto must not be null here. The title is copied once, so later changes to dto.Titulo
            // are not reflected.
            Titulo = dto.Titulo;
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            // SetProperty raises PropertyChanged only when the new title differs from the stored
            // one.
            set { SetProperty(() => Titulo, value); }
        }
    }
}
