/*
 * Wraps a TextoDto for editing. The base takes the title, the constructor copies the value into an
 * observable Valor, and Dto builds a new TextoDto from the current Titulo and Valor on each read.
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
    public class TextoViewModel : TipoViewModelBase
    {
        public TextoViewModel(TextoDto dto) : base(dto)
        {
            // dto must not be null. Its Valor is copied once, so later changes to dto are not seen
            // here.
            Valor = dto.Valor;
        }

        public string Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        /// <summary>
        /// Reading Dto twice gives two separate objects with the same contents.
        /// </summary>
        public TextoDto Dto => new TextoDto
        {
            Titulo = Titulo,
            Valor = Valor.ToStringEmptyWhenNull()
        };

    }
}
