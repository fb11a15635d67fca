/*
 * Turns a selected PagamentoDto into a command parameter that opens BoletoPagamentoFichaView with
 * a BoletoPagamentoViewModel built from that payment. It is one-way only.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Otus.Infraestrutura.Converters
{
    public class BoletoPagamentoCommandParameterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var selecao = value as PagamentoDto;
            // A non-PagamentoDto value, or a payment with no boleto data, yields a null parameter.
            if (selecao == null || !selecao.TemDadosBoleto)
                return null;

            var command = new SelecaoViewModelCommandParameter<PagamentoDto>("BoletoPagamentoFichaView", "BoletoPagamentoViewModel",
                new BoletoPagamentoViewModel(selecao), true);

            return command;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding back to the source is not supported.
            throw new NotSupportedException();
        }
    }
}
