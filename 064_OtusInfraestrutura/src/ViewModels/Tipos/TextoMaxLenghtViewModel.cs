/*
 * Holds an editable text setting with a length limit. The base copies the title, and the
 * constructor copies the value from a TextoDto and stores the limit; both are exposed as
 * observable properties. Dto turns the current state back into a new TextoDto.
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
    public class TextoMaxLenghtViewModel : TipoViewModelBase
    {
        public TextoMaxLenghtViewModel(TextoDto dto, int maxLenght ) : base(dto)
        {
            Valor = dto.Valor;
            // Nothing in this class trims Valor or checks it against MaxLenght; the limit is only
            // exposed for binding.
            MaxLenght = maxLenght;
        }

        public int MaxLenght
        {
            get { return GetProperty(() => MaxLenght); }
            set { SetProperty(() => MaxLenght, value); }
        }

        public string Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        /// <summary>
        /// A new TextoDto is built on each read, so changes to the returned object do not flow back
        /// into this view model.
        /// </summary>
        public TextoDto Dto => new TextoDto
        {
            Titulo = Titulo,
            Valor = Valor.ToStringEmptyWhenNull()
        };

    }
}
