/*
 * A whole-number setting view model. The base copies only the title from the TipoDto, and Valor is
 * an observable long that starts at zero.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.EnvioPafEcf;
using MelriRa.Infrastructure.Crosscutting.Dto.Financas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Views;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ENatura.AutorizacaoEmissao;
using MelriRa.Application.Main.Dto.Financeiros.BoletosCobranca;
using MelriRa.Application.Main.Dto.Marketplace;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Documentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Mensagens;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class ValorLongoViewModel : TipoViewModelBase
    {
        public ValorLongoViewModel(TipoDto dto) : base(dto)
        {
            // Valor starts at 0 whatever the dto holds; only Titulo is read from the dto.
            Valor = 0;
        }

        /// <summary>
        /// Unlike the text view models, this class has no Dto property, so the value is read
        /// directly from Valor.
        /// </summary>
        public long Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

    }
}
